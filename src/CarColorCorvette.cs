/*
 * Tints a car body and a second mesh from three UI scroll bars, one per RGB channel. OnEnable
 * fades the colour panel in, loads the saved channels from PlayerPrefs, sets the scroll bars to
 * them and paints both renderers. Update then copies the bar values into the colour every frame.
 * OnDisable saves the last values and hides the panel. The dev flag chooses between editing the
 * shared material asset and a per-renderer material copy.
 */
using UnityEngine;

public class CarColorCorvette : MonoBehaviour
{
    public GameObject containerColors;
    public GameObject redUIScrollbarGo;
    private UIScrollBar redUIScrollbar;
    public GameObject greenUIScrollbarGo;
    private UIScrollBar greenUIScrollbar;
    public GameObject blueUIScrollbarGo;
    private UIScrollBar blueUIScrollbar;
    public GameObject secondMesh;
    private MeshRenderer meshRenderer2;
    /// <summary>
    /// When true, colours go to sharedMaterial, which changes the material asset for every renderer
    /// that uses it; when false, renderer.material gives each renderer its own copy, so other cars
    /// are untouched.
    /// </summary>
    public bool dev;
    /// <summary>
    /// Live channel values read from the bars in Update; these, not the Prefs fields, are what
    /// OnDisable saves.
    /// </summary>
    private float redColorCorvette;
    private float greenColorCorvette;
    private float blueColorCorvette;
    /// <summary>
    /// Values loaded in OnEnable, used only to seed the live values, the bars and the first paint.
    /// </summary>
    private float redColorCorvettePrefs;
    private float greenColorCorvettePrefs;
    private float blueColorCorvettePrefs;

    private void OnEnable()
    {
        // Fades the colour panel to full alpha over 0.2 seconds.
        TweenAlpha.Begin(this.containerColors, 0.2f, 1f);
        this.redUIScrollbar = this.redUIScrollbarGo.GetComponent<UIScrollBar>();
        this.greenUIScrollbar = this.greenUIScrollbarGo.GetComponent<UIScrollBar>();
        this.blueUIScrollbar = this.blueUIScrollbarGo.GetComponent<UIScrollBar>();
        this.meshRenderer2 = this.secondMesh.GetComponent<MeshRenderer>();
        // Each channel defaults to 0.34 when no value is stored under its key.
        this.redColorCorvettePrefs = PlayerPrefs.GetFloat("redColorCorvette", 0.34f);
        this.greenColorCorvettePrefs = PlayerPrefs.GetFloat("greenColorCorvette", 0.34f);
        this.blueColorCorvettePrefs = PlayerPrefs.GetFloat("blueColorCorvette", 0.34f);
        this.redColorCorvette = this.redColorCorvettePrefs;
        this.greenColorCorvette = this.greenColorCorvettePrefs;
        this.blueColorCorvette = this.blueColorCorvettePrefs;
        // The bars are set before anything reads them, so the first Update repaints the stored
        // colour rather than wherever the bars were left.
        this.redUIScrollbar.value = this.redColorCorvettePrefs;
        this.greenUIScrollbar.value = this.greenColorCorvettePrefs;
        this.blueUIScrollbar.value = this.blueColorCorvettePrefs;
        if (this.dev)
        {
            this.renderer.sharedMaterial.color = new Color(this.redColorCorvettePrefs, this.greenColorCorvettePrefs, this.blueColorCorvettePrefs, 1f);
            this.meshRenderer2.sharedMaterial.color = new Color(this.redColorCorvettePrefs, this.greenColorCorvettePrefs, this.blueColorCorvettePrefs, 1f);
        }
        else
        {
            this.renderer.material.color = new Color(this.redColorCorvettePrefs, this.greenColorCorvettePrefs, this.blueColorCorvettePrefs, 1f);
            this.meshRenderer2.material.color = new Color(this.redColorCorvettePrefs, this.greenColorCorvettePrefs, this.blueColorCorvettePrefs, 1f);
        }
    }

    private void Update()
    {
        // Scroll bar values and Color channels share the 0 to 1 range, so they pass through
        // unscaled; bars at 0.34, 0.34, 0.34 give an even grey with alpha 1.
        this.redColorCorvette = this.redUIScrollbar.value;
        this.greenColorCorvette = this.greenUIScrollbar.value;
        this.blueColorCorvette = this.blueUIScrollbar.value;
        if (this.dev)
        {
            this.renderer.sharedMaterial.color = new Color(this.redColorCorvette, this.greenColorCorvette, this.blueColorCorvette, 1f);
            this.meshRenderer2.sharedMaterial.color = new Color(this.redColorCorvette, this.greenColorCorvette, this.blueColorCorvette, 1f);
        }
        else
        {
            this.renderer.material.color = new Color(this.redColorCorvette, this.greenColorCorvette, this.blueColorCorvette, 1f);
            this.meshRenderer2.material.color = new Color(this.redColorCorvette, this.greenColorCorvette, this.blueColorCorvette, 1f);
        }
    }

    private void OnDisable()
    {
        // Saves the values the bars last produced, so the next OnEnable restores the colour the
        // player left.
        PlayerPrefs.SetFloat("redColorCorvette", this.redColorCorvette);
        PlayerPrefs.SetFloat("greenColorCorvette", this.greenColorCorvette);
        PlayerPrefs.SetFloat("blueColorCorvette", this.blueColorCorvette);
        // The null check skips the fade when the panel is already gone; a zero-duration tween to
        // alpha 0 hides it at once.
        if (this.containerColors != null)
        {
            TweenAlpha.Begin(this.containerColors, 0f, 0f);
        }
    }
}
