/*
 * Lets three sliders repaint this object live and keeps the color in PlayerPrefs under the Bugatti
 * keys. OnEnable fades the color panel in, loads the saved channels (red defaults to 0), sets the
 * sliders to them and applies the color. Update then mirrors the slider values into the color
 * every frame. OnDisable saves the last values and hides the panel at once, so each enable and
 * disable is one paint session.
 */
using UnityEngine;

public class CarColorBugatti : MonoBehaviour {

	public GameObject containerColors;
	public GameObject redUIScrollbarGo;
	private UIScrollBar redUIScrollbar;
	public GameObject greenUIScrollbarGo;
	private UIScrollBar greenUIScrollbar;
	public GameObject blueUIScrollbarGo;
	private UIScrollBar blueUIScrollbar;
	
	/// <summary>
	/// True tints the shared material asset and every renderer using it; false tints only this
	/// renderer's own material instance.
	/// </summary>
	public bool dev;
	
	private float redColorBugatti;
	private float greenColorBugatti;
	private float blueColorBugatti;
	
	private float redColorBugattiPrefs;
    private float greenColorBugattiPrefs;
    private float blueColorBugattiPrefs;
	
	void OnEnable ()
	{
		TweenAlpha.Begin(containerColors, 0.2f, 1);
		
		redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
		greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
		blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();
		
		redColorBugattiPrefs = PlayerPrefs.GetFloat("redColorBugatti", 0);
        greenColorBugattiPrefs = PlayerPrefs.GetFloat("greenColorBugatti", 0.07f);
        blueColorBugattiPrefs = PlayerPrefs.GetFloat("blueColorBugatti", 0.2f);
		
		// Copied here so OnDisable saves the loaded color, not zeros, if the component is disabled
		// before Update runs.
		redColorBugatti = redColorBugattiPrefs;
		greenColorBugatti = greenColorBugattiPrefs;
		blueColorBugatti = blueColorBugattiPrefs;
		
        redUIScrollbar.value = redColorBugattiPrefs;
        greenUIScrollbar.value = greenColorBugattiPrefs;
        blueUIScrollbar.value = blueColorBugattiPrefs;   
		
		if (dev)
		renderer.sharedMaterial.color = new Color(redColorBugattiPrefs, greenColorBugattiPrefs, blueColorBugattiPrefs, 1);        
        else renderer.material.color = new Color(redColorBugattiPrefs, greenColorBugattiPrefs, blueColorBugattiPrefs, 1);
        
	}
	
	void Update ()
	{
		redColorBugatti = redUIScrollbar.value;
		greenColorBugatti = greenUIScrollbar.value;
		blueColorBugatti = blueUIScrollbar.value;
		
		if (dev)
		renderer.sharedMaterial.color = new Color(redColorBugatti, greenColorBugatti, blueColorBugatti, 1); 
if (!dev) 		 
		renderer.material.color = new Color(redColorBugatti, greenColorBugatti, blueColorBugatti, 1);
	}
	
	void OnDisable ()
	{
		PlayerPrefs.SetFloat ("redColorBugatti", redColorBugatti);
		PlayerPrefs.SetFloat ("greenColorBugatti", greenColorBugatti);
		PlayerPrefs.SetFloat ("blueColorBugatti", blueColorBugatti);
		
		if (containerColors!=null) TweenAlpha.Begin(containerColors, 0, 0);            
	}
}
