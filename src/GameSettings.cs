/*
 * Runs the in-race settings and music panel. Start restores volumes, track, speed unit and
 * transmission from PlayerPrefs and pushes the last two into static flags on CarController2 and
 * Drivetrain, and the public handlers write later changes back. Music comes from an asset bundle
 * downloaded once into static fields; GetAudioClipsBundle loads the clip for SongNumber from it
 * and plays it through an AudioSource that Start adds. Outside level 1, ActivateCameras starts the
 * countdown that sets the static started flag, after which slowTriggers comes back and M needs a
 * second press. Update handles keyboard shortcuts for help, restart, menu and wiping preferences.
 */
using UnityEngine;
using System.Collections;

public class GameSettings : MonoBehaviour {

    public GameObject gameOptions;

    public GameObject countdownGo;
    UILabel countdown;

    public GameObject messagesGo;
    UILabel messages;

    public GameObject trackLabelGo;
    UILabel trackLabel;

    public GameObject progressBarGo;
    UIProgressBar progressBar;

    public GameObject playPauseLabelGo;
    UILabel playPauseLabel;

    public GameObject musicSliderGo;
    UISlider musicSlider;

    public GameObject carSoundSliderGo;
    /// <summary>
    /// Static, so each scene's instance overwrites it in OnEnable and any code can reach the car
    /// sound slider through the class.
    /// </summary>
    public static UISlider carSoundSlider = null;

    public GameObject MPHKmhLabelGo;
    UILabel MPHKmhLabel;

    public GameObject transmissionLabelGo;
    UILabel transmissionLabel;
    
    public GameObject slowTriggers;

    bool HelpGUI_Enabled;

    CarController2 carController;

    /// <summary>
    /// Static; OnEnable resets it, and only Countdown sets it, at GO. Level 1 never runs the
    /// countdown, so there it stays false.
    /// </summary>
    public static bool started;

    int currLoadedLevel;

    public GameObject camerasManager;
    public GameObject animationCamera;
    public GameObject mapCamera;

    /// <summary>
    /// Static with bundle_AudioClips, so a bundle downloaded once survives scene loads and later
    /// calls only load a clip from it.
    /// </summary>
    public static bool bundle_AudioClips_Downloaded = false; 
    public static AssetBundle bundle_AudioClips = null;

    /// <summary>
    /// Set when a download begins and cleared only on error; GetAudioClipsBundle checks it so that
    /// a second download does not start.
    /// </summary>
    WWW www;

    AudioSource musicAudioSource;
    string gameMusicString;
    /// <summary>
    /// Static; Start hands it to the new AudioSource, so a clip loaded in an earlier scene is
    /// already set before any loading.
    /// </summary>
    public static AudioClip CurrentSong;
    int SongNumber;

    /// <summary>
    /// Counts M presses; ClearMessageText zeroes it 5 s after each press, so during a race both
    /// presses must fall within 5 s of the first.
    /// </summary>
    int key_M_pressed;

    void OnEnable()
    {
        started = false;
        key_M_pressed = 0;

        // Resolved here, before Start reads them; the countdown and messages labels are fetched in
        // Start, and only outside level 1.
        playPauseLabel = playPauseLabelGo.GetComponent<UILabel>();
        musicSlider = musicSliderGo.GetComponent<UISlider>();
        carSoundSlider = carSoundSliderGo.GetComponent<UISlider>();
        trackLabel = trackLabelGo.GetComponent<UILabel>();
        progressBar = progressBarGo.GetComponent<UIProgressBar>();
        MPHKmhLabel = MPHKmhLabelGo.GetComponent<UILabel>();
        transmissionLabel = transmissionLabelGo.GetComponent<UILabel>();
    }


	void Start () 
    {
        currLoadedLevel = Application.loadedLevel;

        // Every later use of countdown and messages sits behind this same level check, so in level
        // 1 they stay unassigned.
        if(currLoadedLevel != 1)
        {
            countdown = countdownGo.GetComponent<UILabel>();    
            messages = messagesGo.GetComponent<UILabel>();
        }
        
        // Defaults of 0.2 for music and 0.6 for car sound apply when nothing is saved.
        musicSlider.value = PlayerPrefs.GetFloat("musicVolume", 0.2f);
        carSoundSlider.value = PlayerPrefs.GetFloat("carSoundVolume", 0.6f);

        SongNumber = PlayerPrefs.GetInt("SongNumber", 0);
        
        // Adds a fresh looping source each time Start runs; CurrentSong is null until some clip
        // has loaded.
        musicAudioSource = SetUpEngineAudioSource(CurrentSong);
        musicAudioSource.volume = musicSlider.value;

        // Music defaults to Off; when On, the saved track loads and plays and the button shows the
        // pause glyph "II", otherwise ">" offers play.
        if (PlayerPrefs.GetString("gameMusicIs", "Off") == "On")
        {
            StartCoroutine(GetAudioClipsBundle());
            playPauseLabel.text = "II";
            CurrentSongName();
        }
        else
        {
            playPauseLabel.text = ">";
            CurrentSongName();
        }

        if(PlayerPrefs.GetString("carsSpeedPrefs", "MPH") == "MPH")
        {
            CarController2.mph = true;
        }
        else
        {
            CarController2.mph = false;
        }

        if (PlayerPrefs.GetString("transmissionPrefs", "Automatic") == "Automatic")
        {
            Drivetrain.automatic = true;
        }
        else
        {
            Drivetrain.automatic = false;
        }

        if (currLoadedLevel != 1)
        {
            slowTriggers.SetActive(false);
        }

        // Polls every 0.4 s, starting after 0.3 s, until InstantiatePlayerCar reports a car, then
        // shows the map camera and stops.
        InvokeRepeating("DoesPlayerExists", 0.3F, 0.4F);
    }


    /// <summary>
    /// Shows 3, 2 and 1 a second apart and GO at about 4 s, when started becomes true, then clears
    /// the label 2 s later.
    /// </summary>
    IEnumerator Countdown ()
    {

        yield return new WaitForSeconds(1F);

        countdown.text = "3";

        yield return new WaitForSeconds(1F);

        countdown.text = "2";

        yield return new WaitForSeconds(1F);

        countdown.text = "1";

        yield return new WaitForSeconds(1F);

        countdown.text = "GO !";

        started = true;
        
        if (currLoadedLevel != 1)
        {
            // slowTriggers was turned off in Start and comes back 5 s after GO.
            StartCoroutine(EnableSlowTriggers());
        }

        // The car tagged Player is looked up only now, and its skid sound plays only if it has a
        // CarController2.
        carController = GameObject.FindWithTag("Player").GetComponent("CarController2") as CarController2;
        if (carController != null)
        {
            carController.PlaySkidSound();
        }


        yield return new WaitForSeconds(2F);

        countdown.text = string.Empty;

    }


    IEnumerator EnableSlowTriggers()
    {

        yield return new WaitForSeconds(5F);

        slowTriggers.SetActive(true);
    }


    public void ActivateCameras()
    {
        // Swaps the animation camera for the cameras manager; outside level 1 this call is also
        // what starts the race countdown.
        camerasManager.SetActive(true);
        animationCamera.SetActive(false);

        if(currLoadedLevel !=1)
        {
            StartCoroutine(Countdown());
        }
    }


    void DoesPlayerExists()
    {
        if (InstantiatePlayerCar.playerExists)
        {
            mapCamera.SetActive(true);
            CancelInvoke("DoesPlayerExists");
        }
    }


    void Update()
    {
        // Releasing F5 while left shift is held wipes every saved preference.
        if(Input.GetKeyUp("f5") && Input.GetKey("left shift"))
        {
            PlayerPrefs.DeleteAll();
        }

        if (Input.GetKeyUp("h"))
        {
            HelpGUI_Enabled = !HelpGUI_Enabled;
        }

        if (Input.GetKeyUp("x"))
        {
            RestartLevel();
        }

        // Before the race starts, and always in level 1, one press loads level 1. Once started,
        // the first press shows the prompt with the count at 1, and a second press brings it to 2
        // and loads level 1.
        if (Input.GetKeyUp("m"))
        {
            key_M_pressed++;

            if (started && currLoadedLevel != 1)
                messages.text = "Press M again to go to Menu Level";

            if(currLoadedLevel != 1)
                StartCoroutine(ClearMessageText());

            if(key_M_pressed > 0 && !started)
            {
                key_M_pressed = 0;
                Application.LoadLevel(1);
            }
            else if(key_M_pressed > 1 && started)
            {
                key_M_pressed = 0;
                Application.LoadLevel(1);
            }
        }
    }


    /// <summary>
    /// With the bundle in memory only the clip loads; otherwise the bundle is fetched through
    /// Unity's cache first, then the clip. Both paths show progress on the bar, play the clip on
    /// the looping source and refresh the track label.
    /// </summary>
    IEnumerator GetAudioClipsBundle ()
    {
        if (bundle_AudioClips_Downloaded)
        {
           
            // Clip names run Track1 to Track9, one above the zero-based SongNumber; e.g.
            // SongNumber 2 loads Track3.
            AssetBundleRequest request = bundle_AudioClips.LoadAsync("Track" + (SongNumber + 1), typeof(AudioClip));
            
            progressBar.alpha = 1;

            while (!request.isDone)
            {
               
                progressBar.alpha = 1;
                progressBar.value = request.progress;
                trackLabel.text = "Loading...";
                yield return null;
            }

            progressBar.value = 1;

            yield return request;

            progressBar.alpha = 0;
                                   
            CurrentSong = request.asset as AudioClip;
            musicAudioSource.clip = CurrentSong;
            musicAudioSource.Play();

            CurrentSongName();

            // Frees assets that nothing references any more, now that the source has switched
            // clips.
            Resources.UnloadUnusedAssets();
        }
        else
        {
            // A download under way plays the track chosen meanwhile, as it reads SongNumber once
            // done, so no second download starts.
            if (www != null)
                yield break;

            // The cache must be ready before LoadFromCacheOrDownload is called.
            while (!Caching.ready)
            {
                yield return null;
            }
            
            // Version 1 is passed, so a cached copy of that version is reused rather than
            // downloaded again; the using block disposes the WWW at the end.
            using (www = WWW.LoadFromCacheOrDownload("http://www.game-studio.example/SpeedRallyPro2/audio/AudioClips.unity3d", 1))
            {
                progressBar.alpha = 1;

                while (!www.isDone)
                {
                    progressBar.alpha = 1;
                    progressBar.value = www.progress;
                    trackLabel.text = "Loading...";
                    yield return null;
                }

                progressBar.value = 1;

                yield return www;

                if (!string.IsNullOrEmpty(www.error))
                {
                    Debug.Log(www.error);
                    // The download flag stays false, so the next play or track change retries the
                    // download; until then the bar hides and the label offers play again.
                    www = null;
                    progressBar.alpha = 0;
                    CurrentSongName();
                    playPauseLabel.text = ">";
                    yield break;
                }

                progressBar.alpha = 0;
                
                // Kept in the static field with its flag, so every later call, in this scene or
                // another, takes the first branch.
                bundle_AudioClips = www.assetBundle;

                bundle_AudioClips_Downloaded = true;

                AssetBundleRequest request = bundle_AudioClips.LoadAsync("Track" + (SongNumber + 1), typeof(AudioClip));

                progressBar.alpha = 1;

                while (!request.isDone)
                {
                    
                    progressBar.alpha = 1;
                    progressBar.value = request.progress;
                    trackLabel.text = "Loading...";
                    yield return null;
                }

                progressBar.value = 1;

                yield return request;

                progressBar.alpha = 0;

                CurrentSong = request.asset as AudioClip;
                musicAudioSource.clip = CurrentSong;
                musicAudioSource.Play();

                CurrentSongName();

                Resources.UnloadUnusedAssets();

            }

        }

    }


    public void PrevSong()
    {
        // Wraps around the nine tracks: 0 steps back to 8 here, and 8 steps on to 0 in NextSong.
        SongNumber--;

        if (SongNumber < 0)
        {
            SongNumber = 8;
        }

        // The new track loads and plays at once and is saved with music On, so the next Start
        // plays it again.
        StartCoroutine(GetAudioClipsBundle());
        playPauseLabel.text = "II";

        PlayerPrefs.SetInt("SongNumber", SongNumber);
        PlayerPrefs.SetString("gameMusicIs", "On");
    }


    public void NextSong()
    {
        
        SongNumber++;

        if (SongNumber > 8)
        {
            SongNumber = 0;
        }

        StartCoroutine(GetAudioClipsBundle());
        playPauseLabel.text = "II";

        PlayerPrefs.SetInt("SongNumber", SongNumber);
        PlayerPrefs.SetString("gameMusicIs", "On");
    }


    public void PlayPauseMusic()
    {
        if (musicAudioSource.isPlaying)
        {
            musicAudioSource.Pause();
            playPauseLabel.text = ">";
            PlayerPrefs.SetString("gameMusicIs", "Off");
        }
        else if(!musicAudioSource.isPlaying)
        {
            // Resuming goes through GetAudioClipsBundle, which loads the clip for SongNumber again
            // and calls Play on it.
            StartCoroutine(GetAudioClipsBundle());

            playPauseLabel.text = "II";
            PlayerPrefs.SetString("gameMusicIs", "On");
        }
    }


    public void MusicSoundUpdate()
    {
        // The null check covers any call made before Start has created the source.
        if (musicAudioSource != null)
        {
            musicAudioSource.volume = musicSlider.value;
            PlayerPrefs.SetFloat("musicVolume", musicAudioSource.volume);
        }
    }


    public void CarSoundUpdate()
    {
        // Only saves the value; nothing in this class applies it to a sound.
        PlayerPrefs.SetFloat("carSoundVolume", carSoundSlider.value);
    }


    /// <summary>
    /// Maps SongNumber 0 to 8 onto "Track 1" to "Track 9"; any other value leaves the label as it
    /// was, e.g. "Loading...".
    /// </summary>
    void CurrentSongName()
    {
        if (SongNumber == 0)
        {
            trackLabel.text = "Track 1";
        }
        else if (SongNumber == 1)
        {
            trackLabel.text = "Track 2";
        }
        else if (SongNumber == 2)
        {
            trackLabel.text = "Track 3";
        }
        else if (SongNumber == 3)
        {
            trackLabel.text = "Track 4";
        }
        else if (SongNumber == 4)
        {
            trackLabel.text = "Track 5";
        }
        else if (SongNumber == 5)
        {
            trackLabel.text = "Track 6";
        }
        else if (SongNumber == 6)
        {
            trackLabel.text = "Track 7";
        }
        else if (SongNumber == 7)
        {
            trackLabel.text = "Track 8";
        }
        else if (SongNumber == 8)
        {
            trackLabel.text = "Track 9";
        }
    }


    public void MphPrefsUpdate()
    {
        // UIPopupList.current is the popup raising this call; any value other than "MPH" is
        // treated as km/h.
        PlayerPrefs.SetString("carsSpeedPrefs", UIPopupList.current.value);
        

        if(UIPopupList.current.value == "MPH")
        {
            CarController2.mph = true;
            MPHKmhLabel.text = "MPH";
        }
        else
        {
            CarController2.mph = false;
            MPHKmhLabel.text = "Kmh";
        }
    }


    public void AutomaticPrefsUpdate()
    {
        // Any value other than "Automatic" selects manual shifting.
        PlayerPrefs.SetString("transmissionPrefs", UIPopupList.current.value);
        

        if (UIPopupList.current.value == "Automatic")
        {
            Drivetrain.automatic = true;
            transmissionLabel.text = "AT";
        }
        else
        {
            Drivetrain.automatic = false;
            transmissionLabel.text = "MT";
        }
    }



    public void RestartLevel ()
    {
        // Reloads the build index saved in Start, so the whole scene and this component start
        // over.
        Application.LoadLevel(currLoadedLevel);

    }
	

    /// <summary>
    /// Adds a new AudioSource component on every call; Start calls it once for each scene instance.
    /// </summary>
    AudioSource SetUpEngineAudioSource(AudioClip clip)
    {
        AudioSource newSource = gameObject.AddComponent<AudioSource>();
        newSource.clip = clip;
        newSource.volume = musicSlider.value;
        newSource.loop = true;

        return newSource;
    }


    IEnumerator ClearMessageText()
    {
        // Five seconds after an M press, clears the prompt and the press count, so a single press
        // during a race expires.
        yield return new WaitForSeconds(5F);

        messages.text = string.Empty;
        key_M_pressed = 0;
    }

    void OnGUI()
    {
        if (HelpGUI_Enabled)
        {
            // Window id 4, 300x150, 20 px from the top and centred across; e.g. on an 800-wide
            // screen it spans x 250 to 550.
            GUI.Window(4, new Rect(Screen.width / 2 - 150, 20, 300, 150), WindowFunction4, "HELP");
        }

    }

    void WindowFunction4(int windowID)
    {
        // Lays out two columns of key labels side by side, indented 25 px from the left.
        GUILayout.BeginHorizontal();

        GUILayout.Space(25);

        GUILayout.BeginVertical();

        GUILayout.Space(5F);

        GUILayout.Label("A,Z - GEAR SHIFT");

        GUILayout.Label("B - BACK CAMERA");

        GUILayout.Label("V - CAMERA VIEW");

        GUILayout.Label("R - RESET CAR");

        GUILayout.Label("N - NITRO");
        
        GUILayout.EndVertical();

        GUILayout.BeginVertical();

        GUILayout.Space(5F);

        GUILayout.Label("X - RESTART");
        
        GUILayout.Label("O - OPTIONS");
        
        GUILayout.Label("M - CAR SELECT");

        GUILayout.EndVertical();

        GUILayout.EndHorizontal();

    }
}
