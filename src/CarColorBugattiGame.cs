/*
 * Reads the color saved under the Bugatti keys, or its own defaults, and applies it once at Start
 * to the shared material, so every renderer using that material takes it.
 */
using UnityEngine;

public class CarColorBugattiGame : MonoBehaviour {

	private float redColorBugattiPrefs;
    private float greenColorBugattiPrefs;
    private float blueColorBugattiPrefs;
	// Use this for initialization
	void Start () {
	
		redColorBugattiPrefs = PlayerPrefs.GetFloat("redColorBugatti", 0.72f);
        greenColorBugattiPrefs = PlayerPrefs.GetFloat("greenColorBugatti", 0.17f);
        blueColorBugattiPrefs = PlayerPrefs.GetFloat("blueColorBugatti", 0.035f);
        
        renderer.sharedMaterial.color = new Color(redColorBugattiPrefs, greenColorBugattiPrefs, blueColorBugattiPrefs, 1); 
	}
}
