/*
 * Switches between fullscreen at the desktop resolution and a window sized at Start whenever its
 * texture button is clicked or F is released.
 */
using UnityEngine;

public class JSwitchFS : MonoBehaviour {
  public Texture2D toFS;
  public Texture2D toWin;

  int winx, winy;
  int fsx, fsy, refresh;

  void Start() {
    Resolution currentResolution = Screen.currentResolution;
    fsx = currentResolution.width;
    fsy = currentResolution.height;
    refresh = currentResolution.refreshRate;
    winx = Screen.width;
    winy = Screen.height;

    // When started fullscreen, the window becomes 640x480, or on smaller screens width minus 8 and
    // height minus 40; e.g. 600x500 gives 592x460.
    if(Screen.fullScreen) {
      winx = winx < 680 ? winx - 8 : 640;
      winy = winy < 520 ? winy - 40 : 480;
    }
  }

  void OnGUI() {
    if(GUI.Button(new Rect(16, Screen.height - 40, 34, 24), (Screen.fullScreen ? toWin : toFS), GUIStyle.none) || Input.GetKeyUp(KeyCode.F)) {
      if(Screen.fullScreen) {
        Screen.SetResolution(winx, winy, false, refresh);
      }
      else {
        Screen.SetResolution(fsx, fsy, true, refresh);
      }
    }
	}
}
