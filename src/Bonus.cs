/*
 * Holds one bonus's editor-set settings: spawn chance, effect index, lifetime, sprite and
 * reduction values. It has no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class Bonus {
	public string name;

	[Range(0.0f, 10.0f)]
	public int chanceSpawn;
	public int indexEffect;
	public int lifeTime;

	public enum BorderType{Tail, SnakeSpeed};
	public BorderType borderType;
	public float borderSpawn;

	public int reductionColision;
	public int reductionRespawn;

	public Sprite image;

	[HideInInspector]
	public int _reductionRest;
	public int takeLimit;
	public float secondWorkBonus = 10;
}
