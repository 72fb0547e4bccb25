/*
 * Reads the color saved under the Corvette keys, or its own defaults, and applies it once at Start
 * to the shared material, tinting every renderer that uses that material.
 */
using UnityEngine;

public class CarColorCorvetteGame : MonoBehaviour {

	private float redColorCorvettePrefs;
    private float greenColorCorvettePrefs;
    private float blueColorCorvettePrefs;
	// Use this for initialization
	void Start () {
	
		redColorCorvettePrefs = PlayerPrefs.GetFloat("redColorCorvette", 0.8f);
        greenColorCorvettePrefs = PlayerPrefs.GetFloat("greenColorCorvette", 0.62f);
        blueColorCorvettePrefs = PlayerPrefs.GetFloat("blueColorCorvette", 0.08f);
        
        renderer.sharedMaterial.color = new Color(redColorCorvettePrefs, greenColorCorvettePrefs, blueColorCorvettePrefs, 1); 
	}
}
