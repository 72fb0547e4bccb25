/*
 * Applies the color saved under the Lamb keys, or its own defaults, to the shared material once at
 * Start, so all renderers sharing that material take it.
 */
using UnityEngine;

public class CarColorLambGame : MonoBehaviour {

	private float redColorLambPrefs;
    private float greenColorLambPrefs;
    private float blueColorLambPrefs;
	// Use this for initialization
	void Start () {
	
		redColorLambPrefs = PlayerPrefs.GetFloat("redColorLamb", 1f);
        greenColorLambPrefs = PlayerPrefs.GetFloat("greenColorLamb", 0.635f);
        blueColorLambPrefs = PlayerPrefs.GetFloat("blueColorLamb", 0f);
        
        renderer.sharedMaterial.color = new Color(redColorLambPrefs, greenColorLambPrefs, blueColorLambPrefs, 1); 
	}
}
