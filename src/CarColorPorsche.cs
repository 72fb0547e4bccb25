/*
 * Drives the body colour of one car renderer from three scroll bars, one per RGB channel. When
 * enabled, it fades in the colour panel, reads the stored channels from PlayerPrefs, puts them on
 * the bars and applies them to the renderer. Each frame after that, the bar values become the
 * colour. When disabled, it stores the current channels and hides the panel again.
 */
using UnityEngine;

public class CarColorPorsche : MonoBehaviour
{
    public GameObject containerColors;
    public GameObject redUIScrollbarGo;
    private UIScrollBar redUIScrollbar;
    public GameObject greenUIScrollbarGo;
    private UIScrollBar greenUIScrollbar;
    public GameObject blueUIScrollbarGo;
    private UIScrollBar blueUIScrollbar;
    /// <summary>
    /// Selects sharedMaterial, which is the asset shared by every renderer using it, over material,
    /// which is a per-renderer copy, for both the first paint and each frame's update.
    /// </summary>
    public bool dev;
    /// <summary>
    /// Working channel values fed by the bars each frame and saved in OnDisable.
    /// </summary>
    private float redColorPorsche;
    private float greenColorPorsche;
    private float blueColorPorsche;
    /// <summary>
    /// Loaded values, only used while OnEnable sets things up.
    /// </summary>
    private float redColorPorschePrefs;
    private float greenColorPorschePrefs;
    private float blueColorPorschePrefs;

    private void OnEnable()
    {
        TweenAlpha.Begin(this.containerColors, 0.2f, 1f);
        this.redUIScrollbar = this.redUIScrollbarGo.GetComponent<UIScrollBar>();
        this.greenUIScrollbar = this.greenUIScrollbarGo.GetComponent<UIScrollBar>();
        this.blueUIScrollbar = this.blueUIScrollbarGo.GetComponent<UIScrollBar>();
        // The defaults are 0.453, 0.013 and 0.035 for red, green and blue when nothing is stored.
        this.redColorPorschePrefs = PlayerPrefs.GetFloat("redColorPorsche", 0.453f);
        this.greenColorPorschePrefs = PlayerPrefs.GetFloat("greenColorPorsche", 0.013f);
        this.blueColorPorschePrefs = PlayerPrefs.GetFloat("blueColorPorsche", 0.035f);
        this.redColorPorsche = this.redColorPorschePrefs;
        this.greenColorPorsche = this.greenColorPorschePrefs;
        this.blueColorPorsche = this.blueColorPorschePrefs;
        // The bars must hold the loaded values before Update runs, or the stored colour would be
        // overwritten on the first frame.
        this.redUIScrollbar.value = this.redColorPorschePrefs;
        this.greenUIScrollbar.value = this.greenColorPorschePrefs;
        this.blueUIScrollbar.value = this.blueColorPorschePrefs;
        if (this.dev)
        {
            this.renderer.sharedMaterial.color = new Color(this.redColorPorschePrefs, this.greenColorPorschePrefs, this.blueColorPorschePrefs, 1f);
        }
        else
        {
            this.renderer.material.color = new Color(this.redColorPorschePrefs, this.greenColorPorschePrefs, this.blueColorPorschePrefs, 1f);
        }
    }

    private void Update()
    {
        // Values go straight into the colour because both the bars and Color use the 0 to 1 range;
        // for example 0.453, 0.013, 0.035 is painted as is, with alpha 1.
        this.redColorPorsche = this.redUIScrollbar.value;
        this.greenColorPorsche = this.greenUIScrollbar.value;
        this.blueColorPorsche = this.blueUIScrollbar.value;
        if (this.dev)
        {
            this.renderer.sharedMaterial.color = new Color(this.redColorPorsche, this.greenColorPorsche, this.blueColorPorsche, 1f);
        }
        else
        {
            this.renderer.material.color = new Color(this.redColorPorsche, this.greenColorPorsche, this.blueColorPorsche, 1f);
        }
    }

    private void OnDisable()
    {
        // Persists the live channels so the next OnEnable starts from them.
        PlayerPrefs.SetFloat("redColorPorsche", this.redColorPorsche);
        PlayerPrefs.SetFloat("greenColorPorsche", this.greenColorPorsche);
        PlayerPrefs.SetFloat("blueColorPorsche", this.blueColorPorsche);
        // Guards against a destroyed panel and hides an existing one immediately with a
        // zero-length tween.
        if (this.containerColors != null)
        {
            TweenAlpha.Begin(this.containerColors, 0f, 0f);
        }
    }
}
