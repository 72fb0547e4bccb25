/*
 * Lets three sliders repaint this object live and keeps the color in PlayerPrefs under the Audi
 * keys. OnEnable fades the color panel in, loads the saved red, green and blue or its defaults,
 * sets the sliders to them and applies them. Update then copies the slider values into the color
 * each frame. OnDisable saves the last values and hides the panel at once, so enabling and
 * disabling the component opens and closes a paint session.
 */
using UnityEngine;

public class CarColorAudi : MonoBehaviour {

	public GameObject containerColors;
	public GameObject redUIScrollbarGo;
	private UIScrollBar redUIScrollbar;
	public GameObject greenUIScrollbarGo;
	private UIScrollBar greenUIScrollbar;
	public GameObject blueUIScrollbarGo;
	private UIScrollBar blueUIScrollbar;
	
	/// <summary>
	/// When true the shared material asset is tinted, so every renderer using it changes; when
	/// false Unity gives this renderer its own material instance.
	/// </summary>
	public bool dev;

	private float redColorAudi;
	private float greenColorAudi;
	private float blueColorAudi;
	
	private float redColorAudiPrefs;
    private float greenColorAudiPrefs;
    private float blueColorAudiPrefs;
	
	void OnEnable ()
	{
		TweenAlpha.Begin(containerColors, 0.2f, 1);
		
		redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
		greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
		blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();
		
		redColorAudiPrefs = PlayerPrefs.GetFloat("redColorAudi", 0.055f);
        greenColorAudiPrefs = PlayerPrefs.GetFloat("greenColorAudi", 0.13f);
        blueColorAudiPrefs = PlayerPrefs.GetFloat("blueColorAudi", 0.15f);
		
		// Seeded here so that OnDisable still saves the loaded color if the component is disabled
		// before any Update has run.
		redColorAudi = redColorAudiPrefs;
		greenColorAudi = greenColorAudiPrefs;
		blueColorAudi = blueColorAudiPrefs;
		
        redUIScrollbar.value = redColorAudiPrefs;
        greenUIScrollbar.value = greenColorAudiPrefs;
        blueUIScrollbar.value = blueColorAudiPrefs;   
		
		if (dev)
		renderer.sharedMaterial.color = new Color(redColorAudiPrefs, greenColorAudiPrefs, blueColorAudiPrefs, 1);        
        else renderer.material.color = new Color(redColorAudiPrefs, greenColorAudiPrefs, blueColorAudiPrefs, 1);
        
	}
	
	void Update ()
	{
		redColorAudi = redUIScrollbar.value;
		greenColorAudi = greenUIScrollbar.value;
		blueColorAudi = blueUIScrollbar.value;
		
		if (dev)
		renderer.sharedMaterial.color = new Color(redColorAudi, greenColorAudi, blueColorAudi, 1); 
if (!dev) 		 
		renderer.material.color = new Color(redColorAudi, greenColorAudi, blueColorAudi, 1);
	}
	
	void OnDisable ()
	{
		PlayerPrefs.SetFloat ("redColorAudi", redColorAudi);
		PlayerPrefs.SetFloat ("greenColorAudi", greenColorAudi);
		PlayerPrefs.SetFloat ("blueColorAudi", blueColorAudi);
		
		if (containerColors!=null) TweenAlpha.Begin(containerColors, 0, 0);            
	}
}
