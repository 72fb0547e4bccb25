/*
 * Button and key handlers for the front-end menu, built on NGUI widgets and tweens. Mode buttons
 * store the choice in PlayerPrefs, fade the next panel in over 0.2 s and hide the current one at
 * once, so a menu path runs from the first panel through an options panel to scene selection.
 * Close handlers and the O key slide three shared header widgets between a closed and an open
 * position. Level buttons wait for streamed level data while filling a progress bar, and the asset
 * bundle coroutines fetch through Unity's cache into static fields that outlive scene loads. Awake
 * must run before any handler, since every handler relies on the components it caches.
 */
using UnityEngine;
using System.Collections;

public class NGUIButtonMethods : MonoBehaviour {
	/// <summary>
	/// Cache version passed to LoadFromCacheOrDownload; a different number makes Unity fetch a
	/// bundle again instead of reusing the cached copy.
	/// </summary>
	private int version = 2;
	public GameObject firstSelectMenu;
	public GameObject eliminationOptions;
	public GameObject sceneSelect;
	public GameObject raceOptions;
	public GameObject gameOptions;
	/// <summary>
	/// Its alpha is what Update reads to decide whether the O key opens or closes the options
	/// panel.
	/// </summary>
	private UIWidget gameOptionsWidget;
	public GameObject enterToSelect;
	public GameObject MGLogoButton;
	public GameObject containerPaintTween;
	public GameObject carsClassPopupGo1;
	private UIPopupList carsClassList1;
	public GameObject opponentsPopupGo1;
	private UIPopupList opponentsList1;

	//UIScrollbars
	public GameObject redUIScrollbarGo;
	private UIScrollBar redUIScrollbar;
	public GameObject greenUIScrollbarGo;
	private UIScrollBar greenUIScrollbar;
	public GameObject blueUIScrollbarGo;
	private UIScrollBar blueUIScrollbar;

	//UIPRogressbars
	public GameObject progressBarGo;
	private UIProgressBar progressBar;

	//AssetBundles
	public static AssetBundle general_shared_bundle;
	public static bool general_shared_bundle_Downloaded = false;
	public static AssetBundle shared_bundle;
	public static bool shared_bundle_Downloaded = false;
	public static AssetBundle bundle_Level;
	public static bool bundle_Level_Downloaded = false;
	/// <summary>
	/// Shared by all three download coroutines; each one reassigns it and disposes it when its
	/// using block ends.
	/// </summary>
	private WWW www;

	/// <summary>
	/// Set by LoadLevel1 and read by DownloadSharedAndLevelAB as the bundle prefix and the scene
	/// name.
	/// </summary>
	private string sharedBundle;
	private string level;


	/// <summary>
	/// Each referenced GameObject must carry the named component, or the handlers that use these
	/// fields fail on a null reference.
	/// </summary>
	void Awake () {
		redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
		greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
		blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

		progressBar = progressBarGo.GetComponent<UIProgressBar>();
		
		gameOptionsWidget = gameOptions.GetComponent<UIWidget>();
	}
	/// <summary>
	/// Takes a build index, polls stream progress once per frame into the bar until it reaches 1,
	/// then hides the bar and loads only if Unity reports the level loadable; otherwise the bar
	/// stays shown and nothing loads.
	/// </summary>
	IEnumerator Load_Level_Coroutine(int level){

		progressBar.alpha=1;
		
		while (Application.GetStreamProgressForLevel(level) != 1)
		{
			progressBar.value=Application.GetStreamProgressForLevel(level);
			yield return null;
		}
		
		if (Application.CanStreamedLevelBeLoaded(level))
		{
			progressBar.alpha=0;
			Application.LoadLevel(level);
		}
	}

	/// <summary>
	/// Each Load_LevelN starts the loader with build index N + 1, so Load_Level1 loads index 2 and
	/// Load_Level6 loads index 7.
	/// </summary>
	public void Load_Level1(){

		StartCoroutine(Load_Level_Coroutine(2));
	
	}
	
	public void Load_Level2(){

		StartCoroutine(Load_Level_Coroutine(3));
	}
	
	public void Load_Level3(){

		StartCoroutine(Load_Level_Coroutine(4));
	}
	
	public void Load_Level4(){

		StartCoroutine(Load_Level_Coroutine(5));
	}
	
	public void Load_Level5(){

		StartCoroutine(Load_Level_Coroutine(6));
	}
	
	public void Load_Level6(){

		StartCoroutine(Load_Level_Coroutine(7));
	}

	/// <summary>
	/// Each bar gets its own value from 0 to 1, so the three channels change independently.
	/// </summary>
	public void RandomColor(){
		redUIScrollbar.value = Random.value;
		greenUIScrollbar.value = Random.value;
		blueUIScrollbar.value = Random.value;

	}

	/// <summary>
	/// Opens a fixed web page in the platform's browser.
	/// </summary>
	public void GoToSeldeliaGames(){
		Application.OpenURL("http://www.seldeliagames.com/");
	}

	public void GoToDownloadGame(){
		Application.OpenURL("http://www.seldeliagames.com/SpeedRallyPro2/speed-rally-pro-2.html");
	}

	/// <summary>
	/// A tween duration of 0 hides the first menu at once while the scene panel fades in over 0.2
	/// s.
	/// </summary>
	public void TestDrive(){
		PlayerPrefs.SetString ("raceModePref", "TestDrive");
		TweenAlpha.Begin (sceneSelect, 0.2f, 1);		
		TweenAlpha.Begin (firstSelectMenu, 0,0);

	}

	/// <summary>
	/// Leads to the race options panel, whose RaceMode2 handler then opens scene selection.
	/// </summary>
	public void RaceMode(){
	
		PlayerPrefs.SetString ("raceModePref", "Race");

		TweenAlpha.Begin (raceOptions, 0.2f, 1);

		TweenAlpha.Begin (firstSelectMenu, 0,0);
	
	}

	/// <summary>
	/// Leads to the elimination panel; EveryLapElimination or TimedElimination then stores the
	/// sub-mode and opens scene selection.
	/// </summary>
	public void EliminationMode(){
		
		PlayerPrefs.SetString ("raceModePref", "Elimination");

		TweenAlpha.Begin (eliminationOptions, 0.2f, 1);
		
		TweenAlpha.Begin (firstSelectMenu, 0,0);
	
	}

	public void RaceMode2 () {
		TweenAlpha.Begin (sceneSelect, 0.2f, 1);
		TweenAlpha.Begin (raceOptions, 0,0);
	}
	
	/// <summary>
	/// Stored under its own key, elimModePref, so the race mode chosen earlier stays as it was.
	/// </summary>
	public void EveryLapElimination () {
		PlayerPrefs.SetString ("elimModePref", "EveryLapElim");

		TweenAlpha.Begin (sceneSelect, 0.2f, 1);
		TweenAlpha.Begin (eliminationOptions, 0,0);
	}
	
	public void TimedElimination () {
		PlayerPrefs.SetString ("elimModePref", "TimedElim");
		
		TweenAlpha.Begin (sceneSelect, 0.2f, 1);
		TweenAlpha.Begin (eliminationOptions, 0,0);
	}

//Close FUnctions ---------------------------------
	public void CloseFirstSelectMenu () {
		// Every close handler hides its panel and sends the header widgets to (2,13), (-12,34) and
		// (77,2), the same closed positions used by Update and by
		// SelectCarToDrive1.ManageGuiScripts, so these values must be changed together.
		TweenAlpha.Begin (firstSelectMenu, 0,0);
		TweenPosition.Begin (enterToSelect, 0.2f, new Vector3(2, 13, 0));
		TweenPosition.Begin (MGLogoButton, 0.2f, new Vector3(-12, 34, 0));
		TweenPosition.Begin (containerPaintTween, 0.2f, new Vector3 (77, 2, 0) );
	}

	public void CloseEliminationOptions () {
		TweenAlpha.Begin (eliminationOptions, 0,0);
		TweenPosition.Begin (enterToSelect, 0.2f, new Vector3(2, 13, 0));
		TweenPosition.Begin (MGLogoButton, 0.2f, new Vector3(-12, 34, 0));
		TweenPosition.Begin (containerPaintTween, 0.2f, new Vector3 (77, 2, 0) );
	}
	public void CloseSceneSelect () {
		TweenAlpha.Begin (sceneSelect, 0,0);
		TweenPosition.Begin (enterToSelect, 0.2f, new Vector3(2, 13, 0));
		TweenPosition.Begin (MGLogoButton, 0.2f, new Vector3(-12, 34, 0));
		TweenPosition.Begin (containerPaintTween, 0.2f, new Vector3 (77, 2, 0) );
	}
	public void CloseRaceOptions () {
		TweenAlpha.Begin (raceOptions, 0,0);
		TweenPosition.Begin (enterToSelect, 0.2f, new Vector3(2, 13, 0));
		TweenPosition.Begin (MGLogoButton, 0.2f, new Vector3(-12, 34, 0));
		TweenPosition.Begin (containerPaintTween, 0.2f, new Vector3 (77, 2, 0) );
	}
	public void CloseGameOptions () {
		// Fades over 0.1 s, matching the closing branch in Update.
		TweenAlpha.Begin (gameOptions, 0.1f, 0);
		TweenPosition.Begin (enterToSelect, 0.2f, new Vector3(2, 13, 0));
		TweenPosition.Begin (MGLogoButton, 0.2f, new Vector3(-12, 34, 0));
		TweenPosition.Begin (containerPaintTween, 0.2f, new Vector3 (77, 2, 0) );
	}

	/// <summary>
	/// Only an alpha of exactly 0 counts as closed: pressing O during a fade-out sees a nonzero
	/// alpha and runs the closing branch again instead of reopening.
	/// </summary>
	void Update () {
		if (Input.GetKeyUp (KeyCode.O)) {

			if (gameOptionsWidget.alpha == 0) {
				TweenAlpha.Begin (gameOptions, 0.2f, 1);
				// Open positions: the header widgets move down and the paint container moves from
				// x 77 to -77.
				TweenPosition.Begin (enterToSelect, 0.2f, new Vector3(2, -15, 0));
				TweenPosition.Begin (MGLogoButton, 0.2f, new Vector3(-12, -28, 0));
				TweenPosition.Begin (containerPaintTween, 0.2f, new Vector3 (-77, 2, 0) );
			} else {
				TweenAlpha.Begin (gameOptions, 0.1f, 0);
				TweenPosition.Begin (enterToSelect, 0.2f, new Vector3(2, 13, 0));
				TweenPosition.Begin (MGLogoButton, 0.2f, new Vector3(-12, 34, 0));
				TweenPosition.Begin (containerPaintTween, 0.2f, new Vector3 (77, 2, 0) );
			}

		}


	}


	/// <summary>
	/// If the flag is set, loads the named asset from the stored bundle; otherwise waits for the
	/// cache, downloads while showing progress, and on an error logs it and ends with the flag
	/// still false, which DownloadSharedAndLevelAB checks.
	/// </summary>
	IEnumerator LoadOrDownload_General_SharedBundle () {
		
		if (general_shared_bundle_Downloaded) {
			general_shared_bundle.Load ("SRP2_General_SharedAssets");			
		} else {
			while (!Caching.ready) {
				yield return null;
			}

			using (www = WWW.LoadFromCacheOrDownload("file://C:/Unity Projects/WebProjects/SpeedRallyPro2/Assetbundles/SharedAssets/AB01_SRP2_General_SharedAssets.unity3d", version)) {
				
				while (!www.isDone) {
					progressBar.alpha=1;
					progressBar.value=www.progress;
					yield return null;
				}
				
				yield return www;
				
				if (!string.IsNullOrEmpty (www.error)) {
					Debug.Log (www.error);
					yield break;
				}
				
				general_shared_bundle = www.assetBundle;
				general_shared_bundle_Downloaded = true;
				
			}			
		}		
	}

	/// <summary>
	/// The prefix names both asset and file: "SRP2_L1" gives the asset "SRP2_L1_SharedAssets" and
	/// the file "AB01_SRP2_L1_SharedAssets.unity3d". The flag is one for all prefixes, so after any
	/// download every later call takes the Load branch on that same bundle.
	/// </summary>
	IEnumerator LoadOrDownload_Level_SharedBundle (string sharedBundle) {
		
		if (shared_bundle_Downloaded) {
			shared_bundle.Load (sharedBundle + "_SharedAssets");
		} else {
			while (!Caching.ready) {
				yield return null;
			}
			
			using (www = WWW.LoadFromCacheOrDownload("file://C:/Unity Projects/WebProjects/SpeedRallyPro2/Assetbundles/SharedAssets/AB01_" + sharedBundle + "_SharedAssets.unity3d", version)) {
				
				// The bar is not made visible here; when run after the general step it is still
				// showing from there.
				while (!www.isDone) {
					progressBar.value=www.progress;
					yield return null;
				}
				
				yield return www;
				
				if (!string.IsNullOrEmpty (www.error)) {
					Debug.Log (www.error);
					yield break;
				}
				
				shared_bundle = www.assetBundle;
				shared_bundle_Downloaded = true;
				
			}
		}
		
		
		
	}

	/// <summary>
	/// The scene name picks the file, so "hungaroring" reads Levels/hungaroring.unity3d; keeping
	/// the bundle in bundle_Level lets LoadLevel find the scene by name.
	/// </summary>
	IEnumerator LoadOrDownloadLevel(string level) {

if (bundle_Level_Downloaded) {
			Application.LoadLevel (level);
		} else {

		while (!Caching.ready) {
			yield return null;
		}
		
		using (www = WWW.LoadFromCacheOrDownload("file://C:/Unity Projects/WebProjects/SpeedRallyPro2/Assetbundles/Levels/" + level + ".unity3d", version)) {
			while (!www.isDone) {
				progressBar.value=www.progress;
				yield return null;
			}

			yield return www;
			// The bar is hidden before the error check, so it disappears whether the download
			// failed or not.
			progressBar.alpha=0;
			if (!string.IsNullOrEmpty (www.error)) {
				Debug.Log (www.error);
				yield break;
			}
			
			bundle_Level = www.assetBundle;
			bundle_Level_Downloaded = true;

			Application.LoadLevel (level);
		}

		}
		
	}

	/// <summary>
	/// Each yield return StartCoroutine waits for that step to finish: the general bundle, then the
	/// level's shared bundle; a failed download ends the chain. The level step itself is started
	/// without waiting.
	/// </summary>
	IEnumerator DownloadSharedAndLevelAB () {
		
		yield return StartCoroutine (LoadOrDownload_General_SharedBundle ());
		if (!general_shared_bundle_Downloaded) yield break;
		
		yield return StartCoroutine (LoadOrDownload_Level_SharedBundle (sharedBundle));
		if (!shared_bundle_Downloaded) yield break;

		StartCoroutine (LoadOrDownloadLevel (level));
		
	}


	/// <summary>
	/// Records the prefix and scene name for the bundle chain, then loads the scene by name
	/// straight away.
	/// </summary>
	public void LoadLevel1 () {
		sharedBundle = "SRP2_L1";
		level = "hungaroring";
		Application.LoadLevel ("hungaroring");

	}

}
