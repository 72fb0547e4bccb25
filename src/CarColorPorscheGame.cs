/*
 * Reads the color saved under the Porsche keys, falling back to its own defaults, and applies it
 * once at Start to the shared material, tinting every renderer that uses it.
 */
using UnityEngine;

public class CarColorPorscheGame : MonoBehaviour {

	private float redColorPorschePrefs;
    private float greenColorPorschePrefs;
    private float blueColorPorschePrefs;
	// Use this for initialization
	void Start () {
		
		redColorPorschePrefs = PlayerPrefs.GetFloat("redColorPorsche", 0.353f	);
        greenColorPorschePrefs = PlayerPrefs.GetFloat("greenColorPorsche", 0f);
        blueColorPorschePrefs = PlayerPrefs.GetFloat("blueColorPorsche", 0f);
        
        renderer.sharedMaterial.color = new Color(redColorPorschePrefs, greenColorPorschePrefs, blueColorPorschePrefs, 1); 
	}
}
