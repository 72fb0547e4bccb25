/*
 * Covers the screen in black and centres the splash image while the next scene in build order
 * loads, then destroys its backdrop texture and itself once that scene is loaded.
 */
using UnityEngine;

public class InitLevelManager : MonoBehaviour {

    public Texture2D splash;
    
    Texture2D background;
    bool loading = true;
	
	// Use this for initialization
	void Start ()
    {
        // A 2x2 black texture, stretched over the whole screen behind the splash.
        background = new Texture2D(2, 2);
        background.SetPixels(new Color[] {Color.black, Color.black, Color.black, Color.black});
        background.Apply();

        // Kept alive across the load so OnGUI keeps drawing until OnLevelWasLoaded clears the
        // flag and destroys it.
        DontDestroyOnLoad(gameObject);
        Application.LoadLevel(Application.loadedLevel + 1);
    }
	
    void OnLevelWasLoaded ( int level )
    {
        loading = false;
        Destroy(background);
        Destroy(gameObject);
    }

    void OnGUI ()
    {
        if(!loading)
            return;

        float width = splash.width;
        float height = splash.height;
        // A splash wider than the screen is scaled down uniformly, e.g. 1600x900 on a 1280-wide
        // screen becomes 1280x720; height alone is not checked.
        if(width > Screen.width)
        {
            float ratio = Screen.width / width;
            width *= ratio;
            height *= ratio;
        }

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
        GUI.DrawTexture(new Rect((Screen.width - width) * 0.5f, (Screen.height - height) * 0.5f, width, height), splash);
    }
}
