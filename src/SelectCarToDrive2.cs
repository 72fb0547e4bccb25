/*
 * Drives a car-selection view: the object slides along x to the shown car, the arrow keys step
 * between cars with wrap-around, and only the shown car's paint script is enabled so the sliders
 * act on that car. CarNum2 is the shown car's index and currentCamPos2 its x position, ten units
 * per car. Return saves the choice in selectedCarPref as CarNum2 plus 7, and OnEnable maps saved
 * values 7 to 13 back to 0 to 6. Down hands control to SelectCarToDrive1 and disables this
 * component.
 */
using UnityEngine;
using System.Collections;

public class SelectCarToDrive2 : MonoBehaviour
{
	/// <summary>
	/// Only its length is read here; it sets how many cars can be stepped through.
	/// </summary>
	public Transform[] LookObjects;
    private int CarNum2;
    private SelectCarToDrive1 selectCarToDrive1;
    private int currentCamPos2;
    
    //Buttons
    public GameObject firstSelectMenu, sceneSelect, raceOptions, eliminationOptions, gameOptions;
    
    //Car Models
    public GameObject lambBody;
    private CarColorLamb carColorLamb;
    
    public GameObject corvetteBody;
    private CarColorCorvette carColorCorvette;
    
    public GameObject bugattiBody;
    private CarColorBugatti carColorBugatti;
    
    public GameObject bmwBody;
    private CarColorBMW carColorBMW;
    
    public GameObject audiBody;
    private CarColorAudi carColorAudi;
    
    public GameObject porscheBody;
    private CarColorPorsche carColorPorsche;
    
    public GameObject R18Body;
    private ChangeCarMat_R18 carMaterial_R18Body;
    
    //UI
	public GameObject enterToSelect, MGLogoButton, containerPaintTween;
	
	private int MaxCar = 1, currentCamMaxPos = 10;
	
	private GUISkin selCarSkin;
    private int selectedCarPref;
    
	void OnEnable()
	{	
        selectedCarPref = PlayerPrefs.GetInt("selectedCarPref", 0);
        
        selectCarToDrive1 = gameObject.GetComponent<SelectCarToDrive1>();
        
        carColorLamb = lambBody.GetComponent<CarColorLamb>();
        carColorCorvette = corvetteBody.GetComponent<CarColorCorvette>();
        carColorBugatti = bugattiBody.GetComponent<CarColorBugatti>();
        carColorBMW = bmwBody.GetComponent<CarColorBMW>();
        carColorAudi = audiBody.GetComponent<CarColorAudi>();
        carColorPorsche = porscheBody.GetComponent<CarColorPorsche>();
        carMaterial_R18Body = R18Body.GetComponent<ChangeCarMat_R18>();
        
        
        // A saved value outside 7 to 13 leaves CarNum2 as it was: 0 on the first enable, or the
        // last shown car when the component is enabled again.
        if (selectedCarPref == 7)
        {
            CarNum2 =0;
        }
        else if (selectedCarPref == 8)
        {
            CarNum2 = 1;
        }
        else if (selectedCarPref == 9)
        {
            CarNum2 = 2;
        }
        else if (selectedCarPref == 10)
        {
            CarNum2 = 3;
        }
        else if (selectedCarPref == 11)
        {
            CarNum2 = 4;
        }
        else if (selectedCarPref == 12)
        {
            CarNum2 = 5;
        }
        else if (selectedCarPref == 13)
        {
            CarNum2 = 6;
        }
        
        // Ten units per car, e.g. car 3 gives x 30.
        currentCamPos2 =  CarNum2* 10;
		
		// With seven look objects MaxCar is 6 and the last position is 60.
		MaxCar = LookObjects.Length -1;
		
		currentCamMaxPos =  MaxCar* 10;
	
		StartCoroutine("ManageCarColorScripts");
		
		
		if (rigidbody)
		{
			rigidbody.freezeRotation = true;
		}
	}
	
	
	
	/// <summary>
	/// Disabling runs each script's OnDisable, which for CarColorAudi, CarColorBMW and
	/// CarColorBugatti saves the color and hides the panel.
	/// </summary>
	void DisableCarColorScripts()
	{
		carColorLamb.enabled = false;
		carColorCorvette.enabled = false;
		carColorBugatti.enabled = false;
		carColorBMW.enabled = false;
		carColorAudi.enabled = false;
		carColorPorsche.enabled = false;
		carMaterial_R18Body.enabled = false;
	}
	
	
	/// <summary>
	/// Only one paint script runs at a time, so the sliders drive just the shown car; the short
	/// wait lets the old script's OnDisable save and fade out before the new one's OnEnable reads
	/// the prefs. It is started by name, so a newer run or a hand-over can stop a run still waiting.
	/// </summary>
	IEnumerator ManageCarColorScripts()
	{
		if (CarNum2 == 0)
		{
			DisableCarColorScripts();
			yield return new WaitForSeconds(0.2f);
			carColorLamb.enabled = true;
		}
		else if (CarNum2 == 1)
		{
			DisableCarColorScripts();
			yield return new WaitForSeconds(0.2f);
			carColorCorvette.enabled = true;
		}
		else if (CarNum2 == 2)
		{
			DisableCarColorScripts();
			yield return new WaitForSeconds(0.2f);
			carColorBugatti.enabled = true;
		}
		else if (CarNum2 == 3)
		{
			DisableCarColorScripts();
			yield return new WaitForSeconds(0.2f);
			carColorBMW.enabled = true;
		}
		else if (CarNum2 == 4)
		{
			DisableCarColorScripts();
			yield return new WaitForSeconds(0.2f);
			carColorAudi.enabled = true;
		}
		else if (CarNum2 == 5)
		{
			DisableCarColorScripts();
			yield return new WaitForSeconds(0.2f);
			carColorPorsche.enabled = true;
		}
		else if (CarNum2 == 6)
		{
			DisableCarColorScripts();
			yield return new WaitForSeconds(0.2f);
			carMaterial_R18Body.enabled = true;
		}
	}
	
	void LateUpdate () 
	{	
		
		// Every tenth frame a 0.8 second iTween move toward (currentCamPos2, 1.8, 5) is started,
		// so a new target is picked up within ten frames.
		if (Time.frameCount % 10 == 0)
		{
			iTween.MoveTo(gameObject, new Vector3(currentCamPos2, 1.8f, 5), 0.8f);
		}
		
		if (Input.GetKeyUp(KeyCode.RightArrow))
		{	
			SmoothLookAtNextCar();
		}
		if (Input.GetKeyUp(KeyCode.LeftArrow))
		{	
			SmoothLookAtPreviousCar();
		}
	    if (Input.GetKeyUp(KeyCode.DownArrow))
		{	
			// Stopping the pending switch first keeps it from enabling a paint script after
			// control has passed to SelectCarToDrive1.
			StopCoroutine("ManageCarColorScripts");
			DisableCarColorScripts();
			
			ManageGuiScripts();
			
			selectCarToDrive1.enabled = true;
			this.enabled = false;
		}
		
		if ( Input.GetKeyUp (KeyCode.Return)) 
		{
             // Offset by 7, e.g. car 2 is saved as 9, which OnEnable maps back to 2.
             PlayerPrefs.SetInt("selectedCarPref", CarNum2 + 7);
 			 TweenAlpha.Begin(firstSelectMenu, 0.2f, 1);
			 TweenPosition.Begin(enterToSelect, 0.2f, new Vector3(2, -15, 0));
 			 TweenPosition.Begin(MGLogoButton, 0.2f, new Vector3(-12, -28, 0));
			 TweenPosition.Begin(containerPaintTween, 0.2f, new Vector3(-77, 2, 0));
			 TweenAlpha.Begin(gameOptions, 0.1f, 0);
		}		
	}
	
	
	/// <summary>
	/// Hides the menus at once with zero-length tweens, fades gameOptions over 0.1 s and slides the
	/// prompt, logo button and paint container to the positions used while browsing.
	/// </summary>
	void ManageGuiScripts()
	{
		TweenAlpha.Begin(firstSelectMenu, 0, 0);
		TweenAlpha.Begin(sceneSelect, 0, 0);
		TweenAlpha.Begin(raceOptions, 0, 0);
		TweenAlpha.Begin(eliminationOptions, 0, 0);
		TweenAlpha.Begin(gameOptions, 0.1f, 0);
		TweenPosition.Begin(enterToSelect, 0.2f, new Vector3(2, 13, 0));
 		TweenPosition.Begin(MGLogoButton, 0.2f, new Vector3(-12, 34, 0));
		TweenPosition.Begin(containerPaintTween, 0.2f, new Vector3(77, 2, 0));
	}
	
	void SmoothLookAtNextCar ()
	{
        // From the last car (MaxCar) it wraps back to car 0 at x 0.
        if (CarNum2 == MaxCar )
		{
			CarNum2 = 0;
			
			currentCamPos2 = 0;
		}
		else
		{
			CarNum2++;
			
			currentCamPos2 =  CarNum2* 10;
		}
		
		ManageGuiScripts();
		
		// Stopping before restarting leaves one pending switch, so quick presses enable only the
		// latest car's paint script.
		StopCoroutine("ManageCarColorScripts");
		StartCoroutine("ManageCarColorScripts");
	}
	
	void SmoothLookAtPreviousCar ()
	{
        // From car 0 it wraps to MaxCar at currentCamMaxPos, which equals MaxCar times 10.
        if (CarNum2 == 0)
		{
			CarNum2 = MaxCar;
			
			currentCamPos2 = currentCamMaxPos;
		}
		else
		{
			CarNum2--;
			
			currentCamPos2 =  CarNum2* 10;
		}
		
		ManageGuiScripts();
		
		StopCoroutine("ManageCarColorScripts");
		StartCoroutine("ManageCarColorScripts");
	}
}
