/*
 * Keeps a scene-wide instance that maps each hero color to its material. It also runs a timed
 * color bonus, which Update ends once the unpaused time exceeds its duration.
 */
using UnityEngine;

public class ColorElementManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so it is only set once this object has awoken.
	/// </summary>
	public static ColorElementManager GetColorManager;
	public Material yellowMaterial;
	public Material pirpleMaterial;
	public Material greenMaterial;
	public Material blueMaterial;
	[HideInInspector]
	public bool isActiveBonus = false;

	private GameStateManager gameState;
	private float timeCountBonusWorck;
	private float worckTimeBonus = 20f;


	void Awake(){
		GetColorManager = this;
	}

	// Use this for initialization
	void Start () {
		gameState = GameStateManager.GetSingltone;

	}
	
	public Material GetMaterialForType(HeroControllerColor.Colors colorTemp){
		// Yellow is the fallback for any enum value the switch does not list.
		Material tempMaterial = yellowMaterial;
		switch(colorTemp){
		case HeroControllerColor.Colors.Yellow: tempMaterial = yellowMaterial;break;
		case HeroControllerColor.Colors.Pirple: tempMaterial = pirpleMaterial;break;
		case HeroControllerColor.Colors.Green: tempMaterial = greenMaterial;break;
		case HeroControllerColor.Colors.Blue: tempMaterial = blueMaterial;break;
		}
		return tempMaterial;
	}

	void Update(){
		// The timer only advances while the game is unpaused, so paused time does not use up the
		// bonus.
		if(isActiveBonus && !gameState.isPause){
			timeCountBonusWorck += Time.deltaTime;
			if(timeCountBonusWorck>worckTimeBonus){
				StopColorBonus();
			}
		}
	}

	//start color bonus
	public void StartColorBonus (float second) {
		isActiveBonus = true;
		worckTimeBonus = second;
		timeCountBonusWorck = 0;
	}

	//stop color bonus
	public void StopColorBonus (){
		isActiveBonus = false;
	}

}
