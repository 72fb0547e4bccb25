/*
 * Lets the player tint a single car renderer with three RGB scroll bars. OnEnable fades the colour
 * panel in and loads the saved channels from PlayerPrefs. It moves the bars to those values and
 * paints the renderer once. Update then rebuilds the colour from the bars every frame, and
 * OnDisable writes the live values back and hides the panel.
 */
using UnityEngine;

public class CarColorLamb : MonoBehaviour
{
    public GameObject containerColors;
    public GameObject redUIScrollbarGo;
    private UIScrollBar redUIScrollbar;
    public GameObject greenUIScrollbarGo;
    private UIScrollBar greenUIScrollbar;
    public GameObject blueUIScrollbarGo;
    private UIScrollBar blueUIScrollbar;
    /// <summary>
    /// True paints sharedMaterial, so every renderer using that asset changes; false paints this
    /// renderer's own material copy.
    /// </summary>
    public bool dev;
    /// <summary>
    /// Current channels taken from the bars; OnDisable persists these.
    /// </summary>
    private float redColorLamb;
    private float greenColorLamb;
    private float blueColorLamb;
    private float redColorLambPrefs;
    private float greenColorLambPrefs;
    private float blueColorLambPrefs;

    private void OnEnable()
    {
        TweenAlpha.Begin(this.containerColors, 0.2f, 1f);
        this.redUIScrollbar = this.redUIScrollbarGo.GetComponent<UIScrollBar>();
        this.greenUIScrollbar = this.greenUIScrollbarGo.GetComponent<UIScrollBar>();
        this.blueUIScrollbar = this.blueUIScrollbarGo.GetComponent<UIScrollBar>();
        // The three channels have separate defaults (0.527, 0.378, 0.081), used until a value has
        // been saved under each key.
        this.redColorLambPrefs = PlayerPrefs.GetFloat("redColorLamb", 0.527f);
        this.greenColorLambPrefs = PlayerPrefs.GetFloat("greenColorLamb", 0.378f);
        this.blueColorLambPrefs = PlayerPrefs.GetFloat("blueColorLamb", 0.081f);
        this.redColorLamb = this.redColorLambPrefs;
        this.greenColorLamb = this.greenColorLambPrefs;
        this.blueColorLamb = this.blueColorLambPrefs;
        // Moving the bars here means Update's first read returns the loaded colour rather than the
        // bars' previous positions.
        this.redUIScrollbar.value = this.redColorLambPrefs;
        this.greenUIScrollbar.value = this.greenColorLambPrefs;
        this.blueUIScrollbar.value = this.blueColorLambPrefs;
        if (this.dev)
        {
            this.renderer.sharedMaterial.color = new Color(this.redColorLambPrefs, this.greenColorLambPrefs, this.blueColorLambPrefs, 1f);
        }
        else
        {
            this.renderer.material.color = new Color(this.redColorLambPrefs, this.greenColorLambPrefs, this.blueColorLambPrefs, 1f);
        }
    }

    private void Update()
    {
        // Bars and Color both use 0 to 1, so a bar at 0.5 is a half-strength channel with no
        // scaling; alpha stays 1.
        this.redColorLamb = this.redUIScrollbar.value;
        this.greenColorLamb = this.greenUIScrollbar.value;
        this.blueColorLamb = this.blueUIScrollbar.value;
        if (this.dev)
        {
            this.renderer.sharedMaterial.color = new Color(this.redColorLamb, this.greenColorLamb, this.blueColorLamb, 1f);
        }
        else
        {
            this.renderer.material.color = new Color(this.redColorLamb, this.greenColorLamb, this.blueColorLamb, 1f);
        }
    }

    private void OnDisable()
    {
        // Saving on disable rather than per frame means only the last colour shown is stored.
        PlayerPrefs.SetFloat("redColorLamb", this.redColorLamb);
        PlayerPrefs.SetFloat("greenColorLamb", this.greenColorLamb);
        PlayerPrefs.SetFloat("blueColorLamb", this.blueColorLamb);
        // Skipped if the panel object has already been destroyed; otherwise it is hidden
        // instantly.
        if (this.containerColors != null)
        {
            TweenAlpha.Begin(this.containerColors, 0f, 0f);
        }
    }
}
