/*
 * Button handler that opens a fixed external web page in the browser.
 */
using UnityEngine;

public class NGUIMethodsLoader : MonoBehaviour {
	public GameObject Y8LogoButton;

	public void GoToY8(){
		Application.OpenURL("http://www.y8.com/");
	}
}
