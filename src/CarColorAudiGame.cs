/*
 * Reads the saved Audi color from the keys the slider script writes, or its own defaults, and
 * applies it once at Start to the shared material, so every renderer using that material takes it.
 */
using UnityEngine;

public class CarColorAudiGame : MonoBehaviour {

	private float redColorAudiPrefs;
    private float greenColorAudiPrefs;
    private float blueColorAudiPrefs;
	
	// Use this for initialization
	void Start () {
	
		redColorAudiPrefs = PlayerPrefs.GetFloat("redColorAudi", 0.1f);
        greenColorAudiPrefs = PlayerPrefs.GetFloat("greenColorAudi", 0.22f);
        blueColorAudiPrefs = PlayerPrefs.GetFloat("blueColorAudi", 0.28f);
        
        renderer.sharedMaterial.color = new Color(redColorAudiPrefs, greenColorAudiPrefs, blueColorAudiPrefs, 1);        
	}
}
