/*
 * Car selection camera. Arrow keys step through the cars, and an iTween move every tenth frame
 * eases the camera along x to ten units per car. Each step resets the menu panels and restarts
 * ManageCarColorScripts, so only the chosen car's paint script ends up on. Return saves the car
 * and opens the first menu, while the up arrow, or a saved choice above 6 at start, hands control
 * to SelectCarToDrive2 and disables this script. Panel tweens use the same positions as
 * NGUIButtonMethods, so both must change together.
 */
using UnityEngine;
using System.Collections;

public class SelectCarToDrive1 : MonoBehaviour {
	/// <summary>
	/// Only the array length is read; it sets the highest car index.
	/// </summary>
	public Transform[] LookObjects;



	/// <summary>
	/// Current car index, from 0 to MaxCar.
	/// </summary>
	private int CarNum1;
	private int MaxCar = 1;
	private SelectCarToDrive2 selectCarToDrive2;

	/// <summary>
	/// Camera target x, always CarNum1 * 10, so car 3 puts the camera at x 30.
	/// </summary>
	private int currentCamPos;
	private int currentCamMaxPos = 10;

	public GameObject firstSelectMenu;
	public GameObject sceneSelect;
	public GameObject raceOptions;
	public GameObject eliminationOptions;
	public GameObject gameOptions;

	public GameObject sunstormBody;
	public GameObject GTBlazeBody;
	public GameObject tsunamiBody;
	public GameObject viceBody;
	public GameObject bullet350Body;
	
	private ChangeCarMat_Sunstorm carMaterial_SunstormBody;
	private ChangeCarMat_GTBlaze carMaterial_GTBlazeBody;
	private ChangeCarMat_Tsunami carMaterial_TsunamiBody;	
	private ChangeCarMat_Vice carMaterial_ViceBody;
	private ChangeCarMat_Bullet350 carMaterial_Bullet350;

	public GameObject enterToSelect;
	public GameObject MGLogoButton;
	public GameObject containerPaintTween;


	public GUISkin selCarSkin;

	private int selectedCarPref;

	/// <summary>
	/// Runs on every enable, rereading the saved choice. The chain copies only 0 to 6; any other
	/// value leaves CarNum1 as it was (0 on first enable), and WaitHalfSecond hands over for values
	/// above 6.
	/// </summary>
	void OnEnable () {

		selectedCarPref = PlayerPrefs.GetInt ("selectedCarPref", 0);
		selectCarToDrive2 = gameObject.GetComponent<SelectCarToDrive2>();

		carMaterial_SunstormBody = sunstormBody.GetComponent<ChangeCarMat_Sunstorm>();
		carMaterial_GTBlazeBody = GTBlazeBody.GetComponent<ChangeCarMat_GTBlaze>();
		carMaterial_TsunamiBody = tsunamiBody.GetComponent<ChangeCarMat_Tsunami>();
		carMaterial_ViceBody = viceBody.GetComponent<ChangeCarMat_Vice>();
		carMaterial_Bullet350 = bullet350Body.GetComponent<ChangeCarMat_Bullet350>();

		if (selectedCarPref == 0) {
			CarNum1 = 0;
		} else if (selectedCarPref == 1) {
			CarNum1 = 1;
		} else if (selectedCarPref == 2) {
			CarNum1 = 2;
		} else if (selectedCarPref == 3) {
			CarNum1 = 3;
		} else if (selectedCarPref == 4) {
			CarNum1 = 4;
		} else if (selectedCarPref == 5) {
			CarNum1 = 5;
		} else if (selectedCarPref == 6) {
			CarNum1 = 6;
		} 

		currentCamPos = CarNum1 * 10;
		// Seven look objects give MaxCar 6 and a maximum camera x of 60.
		MaxCar = LookObjects.Length - 1;
		currentCamMaxPos = MaxCar * 10;

		// Started by name so StopCoroutine with the same string can cancel a run still waiting.
		StartCoroutine("ManageCarColorScripts");
		
		if (rigidbody) {
			rigidbody.freezeRotation=true;
		}
	}

	void Start () {
		StartCoroutine(WaitHalfSecond());
	}

	/// <summary>
	/// Start runs once, so this hand-over check applies only on the first enable, 0.5 s after
	/// start.
	/// </summary>
	IEnumerator WaitHalfSecond() {

		yield return new WaitForSeconds(0.5f);		

		if (selectedCarPref > 6) {
			StopCoroutine("ManageCarColorScripts");
			DisableCarColorScripts();
			ManageGuiScripts();
			selectCarToDrive2.enabled = true;
			enabled = false;		
		}
	}

	void DisableCarColorScripts () {
		carMaterial_SunstormBody.enabled = false;
		carMaterial_GTBlazeBody.enabled = false;
		carMaterial_TsunamiBody.enabled = false;
		carMaterial_ViceBody.enabled = false;
		carMaterial_Bullet350.enabled = false;
	}

	/// <summary>
	/// All paint scripts are disabled, then after 0.2 s only the current car's one is enabled
	/// again. Cars 5 and 6 have none here, so all stay off. It is started by name, so a newer run
	/// or a hand-over can stop a run that is still waiting.
	/// </summary>
	IEnumerator ManageCarColorScripts () {
		if (CarNum1 == 0) {
			DisableCarColorScripts();
			yield return new WaitForSeconds(0.2f);
			carMaterial_SunstormBody.enabled = true;						
		} else if (CarNum1 == 1) {
			DisableCarColorScripts();
			yield return new WaitForSeconds(0.2f);
			carMaterial_GTBlazeBody.enabled = true;
		} else if (CarNum1 == 2) {
			DisableCarColorScripts();
			yield return new WaitForSeconds(0.2f);
			carMaterial_TsunamiBody.enabled = true;
		} else if (CarNum1 == 3) {
			DisableCarColorScripts();
			yield return new WaitForSeconds(0.2f);
			carMaterial_ViceBody.enabled = true;
		} else if (CarNum1 == 4) {
			DisableCarColorScripts();
			yield return new WaitForSeconds(0.2f);
			carMaterial_Bullet350.enabled = true;
		} else if (CarNum1 == 5) {
			DisableCarColorScripts();
		} else if (CarNum1 == 6) {
			DisableCarColorScripts();
		}
	}
	
	void LateUpdate () {

		// Reissues the 0.8 s move every tenth frame rather than every frame; at 60 fps that is
		// about every 0.17 s, so a changed target is picked up quickly.
		if (Time.frameCount % 10 == 0) {
			iTween.MoveTo(gameObject, new Vector3(currentCamPos, 1.8f, -5), 0.8f);
		}

		if (Input.GetKeyUp (KeyCode.RightArrow)) {
			SmoothLookAtNextCar ();
			
		}
		
		if (Input.GetKeyUp (KeyCode.LeftArrow)) {
			SmoothLookAtPreviousCar ();
		}
		
		if (Input.GetKeyUp (KeyCode.UpArrow)) {
			// Stopping first keeps a pending 0.2 s wait from re-enabling a paint script after they
			// are all disabled.
			StopCoroutine("ManageCarColorScripts");
			DisableCarColorScripts();
			ManageGuiScripts();
			selectCarToDrive2.enabled = true;
			enabled = false;
		}

		if (Input.GetKeyUp (KeyCode.Return)) {

			// Saves the index and shows the first menu with the header widgets in their open
			// positions, as the O key does in NGUIButtonMethods.
			PlayerPrefs.SetInt ("selectedCarPref", CarNum1);
			TweenAlpha.Begin (firstSelectMenu, 0.2f, 1);
			TweenPosition.Begin (enterToSelect, 0.2f, new Vector3(2, -15, 0));
			TweenPosition.Begin (MGLogoButton, 0.2f, new Vector3(-12, -28, 0));
			TweenPosition.Begin (containerPaintTween, 0.2f, new Vector3 (-77, 2, 0) );
			TweenAlpha.Begin (gameOptions, 0.1f, 0);
		}
		
	}

	/// <summary>
	/// Hides every panel and returns the header widgets to their closed positions, so a car change
	/// always starts from a closed menu.
	/// </summary>
	void ManageGuiScripts () {
		
		TweenAlpha.Begin (firstSelectMenu, 0,0);
		TweenAlpha.Begin (sceneSelect, 0,0);
		TweenAlpha.Begin (raceOptions, 0,0);
		TweenAlpha.Begin (eliminationOptions, 0,0);
		TweenAlpha.Begin (gameOptions, 0.1f, 0);

		TweenPosition.Begin (enterToSelect, 0.2f, new Vector3(2, 13, 0));
		TweenPosition.Begin (MGLogoButton, 0.2f, new Vector3(-12, 34, 0));
		TweenPosition.Begin (containerPaintTween, 0.2f, new Vector3 (77, 2, 0) );
	}

	
	void SmoothLookAtNextCar () {
		
		// Wraps around: with MaxCar 6, car 6 goes to 0 and the camera to x 0.
		if (CarNum1 == MaxCar) {
			CarNum1 = 0;
			currentCamPos = 0;
		} else {
			CarNum1 = CarNum1 + 1;
			currentCamPos = CarNum1 * 10;
		}
				
		ManageGuiScripts();
		
		// Stop then start, so only one run is ever waiting to enable a paint script.
		StopCoroutine("ManageCarColorScripts");
		StartCoroutine("ManageCarColorScripts");
	}
	
	void SmoothLookAtPreviousCar () {
		
		// Wraps backwards: car 0 goes to MaxCar and the camera to currentCamMaxPos.
		if (CarNum1 == 0) {
			CarNum1 = MaxCar;
			currentCamPos = currentCamMaxPos;
		} else {
			CarNum1 = CarNum1 - 1;
			currentCamPos = CarNum1 * 10;
		}
		
		ManageGuiScripts();

		StopCoroutine("ManageCarColorScripts");
		StartCoroutine("ManageCarColorScripts");
	}
}
