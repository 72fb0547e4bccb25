/*
 * Applies the color saved under the BMW keys, or its own defaults, to the shared material once at
 * Start, so every renderer sharing that material is tinted.
 */
using UnityEngine;

public class CarColorBMWGame : MonoBehaviour {

	private float redColorBMWPrefs;
    private float greenColorBMWPrefs;
    private float blueColorBMWPrefs;
	// Use this for initialization
	void Start () {
	
		redColorBMWPrefs = PlayerPrefs.GetFloat("redColorBMW", 0.04f);
        greenColorBMWPrefs = PlayerPrefs.GetFloat("greenColorBMW", 0.17f);
        blueColorBMWPrefs = PlayerPrefs.GetFloat("blueColorBMW", 0.157f);
        
        renderer.sharedMaterial.color = new Color(redColorBMWPrefs, greenColorBMWPrefs, blueColorBMWPrefs, 1); 
	}
}
