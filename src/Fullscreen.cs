using UnityEngine;

/// <summary>
/// Toggles between fullscreen at the desktop resolution and a smaller window when F is released.
/// </summary>
public class Fullscreen : MonoBehaviour {

	int winx, winy;
	int fsx, fsy, refresh;
	
	void Start()
	{
		Resolution r = Screen.currentResolution;
		fsx=r.width;
		fsy=r.height;
		refresh=r.refreshRate;
		winx=Screen.width;
		winy=Screen.height;
		
		// Reduce and correct window size if large
		if (Screen.fullScreen)
		{
			// Starting fullscreen, the window falls back to 640x480; a 600x500 screen gives
			// 592x460.
			winx=winx<680?winx-8:640;
			winy=winy<520?(winy-40):480;
		}
	}
	
	// Update is called once per frame
	void Update () 
    {
		if (Input.GetKeyUp (KeyCode.F))
		{
			if (Screen.fullScreen) // To window
			{
				Screen.SetResolution(winx,winy,false,refresh);
			}
			else // To fullscreen
			{
				Screen.SetResolution(fsx,fsy,true,refresh);
			}
		}
	}
}
