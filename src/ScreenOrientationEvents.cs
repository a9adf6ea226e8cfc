/*
 * Polls the screen size every frame and raises LandscapeEvent or PortretEvent only when the
 * orientation changes. A square screen counts as portrait. The state and events are static, and
 * Awake fires the first event, so subscribers added later miss the initial one.
 */
using UnityEngine;

public class ScreenOrientationEvents : MonoBehaviour {

	public delegate void ScreenOrentationChange();

	public static ScreenOrientationEvents GetSingltone;
	public static ScreenOrentationChange LandscapeEvent;
	public static ScreenOrentationChange PortretEvent;

	static public bool isLandscape;
	static public bool  isPortret;
	

	void Awake()
	{
		GetSingltone = this;
		CheckOrientation();
	}

	void Update ()
	{
		CheckOrientation();
	}
	
	void CheckOrientation()
	{
		if (Screen.width >Screen.height)
		{
			if (!isLandscape) //смотрим если изменился ландшафт
			{
				isLandscape = true;
				isPortret = false;
				if (LandscapeEvent != null) LandscapeEvent.Invoke();
			}
		}
		else
		{
			if (!isPortret) //также смотрим что бы был перст
			{
				isLandscape = false;
				isPortret = true;
				if (PortretEvent != null) PortretEvent.Invoke();
			}
		}
	}
}
