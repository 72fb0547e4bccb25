/*
 * Lets three sliders repaint this object live and keeps the color in PlayerPrefs under the BMW
 * keys. OnEnable fades the color panel in, loads the saved channels or their defaults, places the
 * sliders on them and applies the color. Update copies slider values into the color every frame.
 * OnDisable writes the last values back and hides the panel at once.
 */
using UnityEngine;

public class CarColorBMW : MonoBehaviour {

	public GameObject containerColors;
	public GameObject redUIScrollbarGo;
	private UIScrollBar redUIScrollbar;
	public GameObject greenUIScrollbarGo;
	private UIScrollBar greenUIScrollbar;
	public GameObject blueUIScrollbarGo;
	private UIScrollBar blueUIScrollbar;
	
	/// <summary>
	/// Chooses the shared material asset (all renderers using it change) over this renderer's own
	/// material instance.
	/// </summary>
	public bool dev;
	
	private float redColorBMW;
	private float greenColorBMW;
	private float blueColorBMW;
	
	private float redColorBMWPrefs;
    private float greenColorBMWPrefs;
    private float blueColorBMWPrefs;
	
	void OnEnable ()
	{
		TweenAlpha.Begin(containerColors, 0.2f, 1);
		
		redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
		greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
		blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();
		
		redColorBMWPrefs = PlayerPrefs.GetFloat("redColorBMW", 0.62f);
        greenColorBMWPrefs = PlayerPrefs.GetFloat("greenColorBMW", 0.62f);
        blueColorBMWPrefs = PlayerPrefs.GetFloat("blueColorBMW", 0.62f);
		
		redColorBMW = redColorBMWPrefs;
		greenColorBMW = greenColorBMWPrefs;
		blueColorBMW = blueColorBMWPrefs;
		
        // The sliders are set before Update first reads them, so the first frame keeps the loaded
        // color instead of the sliders' previous positions.
        redUIScrollbar.value = redColorBMWPrefs;
        greenUIScrollbar.value = greenColorBMWPrefs;
        blueUIScrollbar.value = blueColorBMWPrefs;   
		
		if (dev)
		renderer.sharedMaterial.color = new Color(redColorBMWPrefs, greenColorBMWPrefs, blueColorBMWPrefs, 1);        
        else renderer.material.color = new Color(redColorBMWPrefs, greenColorBMWPrefs, blueColorBMWPrefs, 1);
        
	}
	
	void Update ()
	{
		redColorBMW = redUIScrollbar.value;
		greenColorBMW = greenUIScrollbar.value;
		blueColorBMW = blueUIScrollbar.value;
		
		if (dev)
		renderer.sharedMaterial.color = new Color(redColorBMW, greenColorBMW, blueColorBMW, 1); 
if (!dev) 		 
		renderer.material.color = new Color(redColorBMW, greenColorBMW, blueColorBMW, 1);
	}
	
	void OnDisable ()
	{
		PlayerPrefs.SetFloat ("redColorBMW", redColorBMW);
		PlayerPrefs.SetFloat ("greenColorBMW", greenColorBMW);
		PlayerPrefs.SetFloat ("blueColorBMW", blueColorBMW);
		
		if (containerColors!=null) TweenAlpha.Begin(containerColors, 0, 0);            
	}
}
