/*
 * Turns the public request flag into one call that switches the hero to its die color; OnEnable
 * clears both flags, so each enable allows one more call.
 */
using UnityEngine;

public class AnimSnakeDie : MonoBehaviour {

	public bool isActivateDieColor = false;
	bool isActivatedDieColor = false;

	public void SetDieColor()
	{
		HeroControllerColor.GetSingltone.ActivateDieColor  ();
	}
	private void Update()
	{
		if(isActivateDieColor && !isActivatedDieColor)
		{
			isActivatedDieColor = true;
			isActivateDieColor = false;
			SetDieColor();
		}
	}
	private void OnEnable()
	{
		isActivatedDieColor = false;
		isActivateDieColor = false;
	}

}
