/*
 * Builds each level's objects in code and wires their script fields, with Register mapping level
 * numbers to the builders Loader, Garage and Race. Small helpers create named objects, widgets
 * with a starting alpha, bars whose onChange list calls a script method, and materials named from
 * a prefix, so the host can later reach everything by name. Garage and Race share Settings for the
 * GameSettings panel, and Race builds one car prefab per garage index through PlayerCar. Several
 * scripts that have matching field names but no shared type are filled through dynamic, and
 * GameManager's numbered fields are filled through reflection.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds the game's scenes in code, as Unity would load them from the scene files: the loader,
/// the garage and the race tracks, with the scripts' fields set. Art is blank placeholders with
/// names.
/// </summary>
public static class Scenes
{
    /// <summary>The cars as the garage numbers them (selectedCarPref); car 6 has no paint script.</summary>
    public static readonly string[] Cars =
        { "Sunstorm", "GTBlaze", "Tsunami", "Vice", "Bullet350", "Rebel", "Classic", "Lamb", "Corvette", "Bugatti", "BMW", "Audi", "Porsche", "R18" };

    /// <summary>
    /// Default shader for Mat when none is given; only the race track's asphalt uses trackShader.
    /// </summary>
    static readonly Shader diffuse = new Shader("Diffuse");
    static readonly Shader trackShader = new Shader("Track/Blend");

    public static void Register()
    {
        // Level 2 and levels 3 to 7 are all built by Race, so every track has the same layout and
        // differs only in name, e.g. level 5 is "track5".
        Engine.AddLevel(0, "loader", Loader);
        Engine.AddLevel(1, "garage", Garage);
        Engine.AddLevel(2, "hungaroring", Race);
        for (int level = 3; level <= 7; level++) Engine.AddLevel(level, "track" + level, Race);
    }

    /// <summary>
    /// A null parent leaves the object at the scene root.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// Menus are created with alpha 0, so they start hidden until something fades them in.
    /// </summary>
    static GameObject Widget(string name, float alpha)
    {
        GameObject go = Obj(name);
        go.AddComponent<UIWidget>().alpha = alpha;
        return go;
    }

    static GameObject Label(string name)
    {
        GameObject go = Obj(name);
        go.AddComponent<UILabel>();
        return go;
    }

    /// <summary>
    /// The callback goes into the bar's onChange list, so a value set later, e.g. by the host's set
    /// command, calls the script method given here.
    /// </summary>
    static GameObject Bar<T>(string name, Action onChange = null) where T : UIProgressBar, new()
    {
        GameObject go = Obj(name);
        T bar = go.AddComponent<T>();
        if (onChange != null) bar.onChange.Add(onChange);
        return go;
    }

    /// <summary>
    /// The popup is not returned; the host reaches it by name, and setting its value runs the
    /// callback.
    /// </summary>
    static void Popup(string name, Action onChange) { Obj(name).AddComponent<UIPopupList>().onChange.Add(onChange); }

    static Material Mat(string name, Shader shader = null) { return new Material(shader ?? diffuse) { name = name }; }

    /// <summary>
    /// Names run from prefix1 to prefixN, e.g. Mats("RebelPaint", 4) gives RebelPaint1 to
    /// RebelPaint4.
    /// </summary>
    static Material[] Mats(string prefix, int count)
    {
        Material[] list = new Material[count];
        for (int i = 0; i < count; i++) list[i] = Mat(prefix + (i + 1));
        return list;
    }

    /// <summary>A car body with its own renderer and two body meshes.</summary>
    static GameObject Body(string name, Vector3 position)
    {
        GameObject body = Obj(name);
        body.transform.position = position;
        // Material names repeat the object name, e.g. "SunstormBody" gets SunstormBodyPaint on the
        // body and SunstormBodyMesh1 and SunstormBodyMesh2 on its children.
        body.AddComponent<MeshRenderer>().sharedMaterial = Mat(name + "Paint");
        for (int i = 1; i <= 2; i++) Obj("Mesh" + i, body.transform).AddComponent<MeshRenderer>().sharedMaterial = Mat(name + "Mesh" + i);
        return body;
    }

    /// <summary>
    /// Depends on the child names Body gives; for an object without Mesh1 and Mesh2, Find returns
    /// null and this line throws.
    /// </summary>
    static GameObject[] Meshes(GameObject body) { return new[] { body.transform.Find("Mesh1").gameObject, body.transform.Find("Mesh2").gameObject }; }

    static void Loader()
    {
        // The splash texture is 512 by 256 and carries only a name.
        Obj("InitLevelManager").AddComponent<InitLevelManager>().splash = new Texture2D(512, 256) { name = "splash" };
        GameObject startingScreen = Obj("StartingScreen");
        startingScreen.AddComponent<Starting_Screen>().progressBarGo = Bar<UIProgressBar>("ProgressBar");
        Obj("LoaderUI").AddComponent<NGUIMethodsLoader>().Y8LogoButton = Obj("Y8LogoButton");
    }

    /// <summary>GameSettings with its labels, sliders and popups; the race adds countdown, messages and cameras.</summary>
    static GameSettings Settings(GameObject progressBar, GameObject gameOptions)
    {
        GameSettings settings = Obj("GameSettings").AddComponent<GameSettings>();
        settings.gameOptions = gameOptions;
        settings.progressBarGo = progressBar;
        settings.trackLabelGo = Label("TrackLabel");
        settings.playPauseLabelGo = Label("PlayPauseLabel");
        // Each slider's onChange calls its GameSettings method, so setting a slider updates that
        // setting at once.
        settings.musicSliderGo = Bar<UISlider>("MusicSlider", settings.MusicSoundUpdate);
        settings.carSoundSliderGo = Bar<UISlider>("CarSoundSlider", settings.CarSoundUpdate);
        settings.MPHKmhLabelGo = Label("MPHKmhLabel");
        settings.transmissionLabelGo = Label("TransmissionLabel");
        // The popups are wired the same way, to the methods that store the speed-unit and
        // transmission prefs.
        Popup("SpeedUnits", settings.MphPrefsUpdate);
        Popup("Transmission", settings.AutomaticPrefsUpdate);
        return settings;
    }

    static void Garage()
    {
        // All five menus start hidden; the selectors and the button script below receive these
        // same objects.
        GameObject firstSelectMenu = Widget("FirstSelectMenu", 0), sceneSelect = Widget("SceneSelect", 0), raceOptions = Widget("RaceOptions", 0),
            eliminationOptions = Widget("EliminationOptions", 0), gameOptions = Widget("GameOptions", 0);
        GameObject enterToSelect = Obj("EnterToSelect"), logoButton = Obj("MGLogoButton"), containerPaintTween = Obj("ContainerPaintTween");
        GameObject progressBar = Bar<UIProgressBar>("ProgressBar");
        // A bar starts full at value 1, so setting alpha 0 is what hides it, and Host.Show then
        // leaves it out.
        progressBar.GetComponent<UIProgressBar>().alpha = 0;
        // One set of red, green and blue scroll bars is shared by every colour painter and by the
        // button script.
        GameObject red = Bar<UIScrollBar>("Red"), green = Bar<UIScrollBar>("Green"), blue = Bar<UIScrollBar>("Blue");
        GameObject colors = Widget("ContainerColors", 0);

        GameObject[] bodies = new GameObject[Cars.Length];
        // Seven bodies per row, ten units apart: indices 0 to 6 sit at z = -10 and 7 to 13 at z =
        // 10, e.g. Bugatti (9) is at x = 20, z = 10.
        for (int i = 0; i < Cars.Length; i++) bodies[i] = Body(Cars[i] + "Body", new Vector3((i % 7) * 10, 0, i < 7 ? -10 : 10));
        // These six scripts are filled by field name through dynamic; if a field is missing on any
        // of them, a RuntimeBinderException is thrown when the loop reaches it.
        dynamic[] materialPainters =
        {
            bodies[0].AddComponent<ChangeCarMat_Sunstorm>(), bodies[1].AddComponent<ChangeCarMat_GTBlaze>(), bodies[2].AddComponent<ChangeCarMat_Tsunami>(),
            bodies[3].AddComponent<ChangeCarMat_Vice>(), bodies[4].AddComponent<ChangeCarMat_Bullet350>(), bodies[13].AddComponent<ChangeCarMat_R18>()
        };
        foreach (dynamic painter in materialPainters)
        {
            // The car name is recovered from the object name, e.g. "TsunamiBody" gives
            // TsunamiContainer and TsunamiPaint1 to TsunamiPaint4.
            string car = ((MonoBehaviour)painter).name.Replace("Body", "");
            painter.container = Widget(car + "Container", 0);
            painter.game_objects = Meshes(((MonoBehaviour)painter).gameObject);
            painter.MatList = Mats(car + "Paint", 4);
            painter.enabled = false;
        }
        // SelectCarToDrive1 switches no paint script for the Rebel, so its paint window is always on.
        ChangeCarMat_Rebel rebel = bodies[5].AddComponent<ChangeCarMat_Rebel>();
        rebel.gameSkin = new GUISkin { name = "gameSkin" };
        rebel.game_objects = Meshes(bodies[5]);
        rebel.MatList = Mats("RebelPaint", 4);
        // Indices 7 to 12 get colour painters driven by the shared scroll bars; Classic (6) gets
        // no painter at all.
        dynamic[] colorPainters =
        {
            bodies[7].AddComponent<CarColorLamb>(), bodies[8].AddComponent<CarColorCorvette>(), bodies[9].AddComponent<CarColorBugatti>(),
            bodies[10].AddComponent<CarColorBMW>(), bodies[11].AddComponent<CarColorAudi>(), bodies[12].AddComponent<CarColorPorsche>()
        };
        foreach (dynamic painter in colorPainters)
        {
            painter.containerColors = colors;
            painter.redUIScrollbarGo = red;
            painter.greenUIScrollbarGo = green;
            painter.blueUIScrollbarGo = blue;
            painter.enabled = false;
        }
        // Only the Corvette gets a second mesh, which is its Mesh1 child.
        bodies[8].GetComponent<CarColorCorvette>().secondMesh = bodies[8].transform.Find("Mesh1").gameObject;

        GameObject camera = Obj("Camera");
        camera.AddComponent<Camera>();
        SelectCarToDrive1 select1 = camera.AddComponent<SelectCarToDrive1>();
        SelectCarToDrive2 select2 = camera.AddComponent<SelectCarToDrive2>();
        // Only the first selector, which looks at cars 0 to 6, is enabled at load.
        select2.enabled = false;
        foreach (dynamic select in new MonoBehaviour[] { select1, select2 })
        {
            select.firstSelectMenu = firstSelectMenu;
            select.sceneSelect = sceneSelect;
            select.raceOptions = raceOptions;
            select.eliminationOptions = eliminationOptions;
            select.gameOptions = gameOptions;
            select.enterToSelect = enterToSelect;
            select.MGLogoButton = logoButton;
            select.containerPaintTween = containerPaintTween;
        }
        // The range split gives indices 0 to 6 (Sunstorm to Classic) to the first selector and 7
        // to 13 (Lamb to R18) to the second; Rebel and Classic are in the list but get no named
        // body field.
        select1.LookObjects = Array.ConvertAll(bodies[..7], b => b.transform);
        select2.LookObjects = Array.ConvertAll(bodies[7..], b => b.transform);
        select1.selCarSkin = new GUISkin { name = "selCarSkin" };
        select1.sunstormBody = bodies[0];
        select1.GTBlazeBody = bodies[1];
        select1.tsunamiBody = bodies[2];
        select1.viceBody = bodies[3];
        select1.bullet350Body = bodies[4];
        select2.lambBody = bodies[7];
        select2.corvetteBody = bodies[8];
        select2.bugattiBody = bodies[9];
        select2.bmwBody = bodies[10];
        select2.audiBody = bodies[11];
        select2.porscheBody = bodies[12];
        select2.R18Body = bodies[13];

        // The button script gets the same menu objects as the selectors, plus the one progress bar
        // that Settings also receives.
        NGUIButtonMethods ui = Obj("UI").AddComponent<NGUIButtonMethods>();
        ui.firstSelectMenu = firstSelectMenu;
        ui.sceneSelect = sceneSelect;
        ui.raceOptions = raceOptions;
        ui.eliminationOptions = eliminationOptions;
        ui.gameOptions = gameOptions;
        ui.enterToSelect = enterToSelect;
        ui.MGLogoButton = logoButton;
        ui.containerPaintTween = containerPaintTween;
        ui.redUIScrollbarGo = red;
        ui.greenUIScrollbarGo = green;
        ui.blueUIScrollbarGo = blue;
        ui.progressBarGo = progressBar;

        Settings(progressBar, gameOptions);
        Obj("Fullscreen").AddComponent<Fullscreen>();
    }

    /// <summary>A car prefab: tagged Player, with body, physics, sounds, progress tracker, blob shadow and its race paint script.</summary>
    static Transform PlayerCar(int index)
    {
        string car = Cars[index];
        GameObject go = Body(car, Vector3.zero);
        // The tag lets Host.Find("Player") and JFinish.Start locate the car.
        go.tag = "Player";
        go.AddComponent<Rigidbody>();
        go.AddComponent<Collider>();
        AudioSource skid = go.AddComponent<AudioSource>();
        skid.clip = new AudioClip { name = "Skid" };
        // The skid AudioSource on the car itself is the one CarController2.PlaySkidSound plays.
        go.AddComponent<CarController2>().skidSound = skid;
        go.AddComponent<Drivetrain>();
        go.AddComponent<WaypointProgressTracker>();
        Obj("ProjectorPoint", go.transform);
        Obj("BlobShadow", go.transform).AddComponent<BlobShadowController>();
        dynamic painter = null;
        // Only the ChangeCarMat scripts are kept in painter, since they alone get meshes and
        // materials; the CarColor scripts for 7 to 12 get no fields, and Classic (6) matches no
        // case and gets no script.
        switch (index)
        {
            case 0: painter = go.AddComponent<ChangeCarMat_SunstormGame>(); break;
            case 1: painter = go.AddComponent<ChangeCarMat_GTBlazeGame>(); break;
            case 2: painter = go.AddComponent<ChangeCarMat_TsunamiGame>(); break;
            case 3: painter = go.AddComponent<ChangeCarMat_ViceGame>(); break;
            case 4: painter = go.AddComponent<ChangeCarMat_Bullet350Game>(); break;
            case 5: painter = go.AddComponent<ChangeCarMat_RebelGame>(); break;
            case 7: go.AddComponent<CarColorLambGame>(); break;
            case 8: go.AddComponent<CarColorCorvetteGame>(); break;
            case 9: go.AddComponent<CarColorBugattiGame>(); break;
            case 10: go.AddComponent<CarColorBMWGame>(); break;
            case 11: go.AddComponent<CarColorAudiGame>(); break;
            case 12: go.AddComponent<CarColorPorscheGame>(); break;
            case 13: painter = go.AddComponent<ChangeCarMat_R18Game>(); break;
        }
        if (painter != null)
        {
            painter.game_objects = Meshes(go);
            painter.MatList = Mats(car + "Paint", 4);
        }
        // The returned transform is what PlayerCars stores, at the same index the car has in Cars.
        return Engine.AsPrefab(go).transform;
    }

    static void Race()
    {
        GameObject gameOptions = Widget("GameOptions", 0), raceFinishMenu = Widget("RaceFinishMenu", 0);
        GameObject positionCounter = Label("PositionCounter"), messages = Label("Messages");

        PlayerCars playerCars = Obj("PlayerCars").AddComponent<PlayerCars>();
        // One prefab per entry of Cars, in the same order.
        playerCars.playerCars = new Transform[Cars.Length];
        for (int i = 0; i < Cars.Length; i++) playerCars.playerCars[i] = PlayerCar(i);
        // The spawner is given the PlayerCars transform rather than the array.
        Obj("PlayerSpawn").AddComponent<InstantiatePlayerCar>().player_cars = playerCars.transform;

        // The grid: CompCar1 leads from z = 27, five units apart, the player starts at z = 0 in
        // seventh place, and the cars behind are the faster ones.
        GameObject[] compCars = new GameObject[11];
        for (int i = 1; i <= 11; i++)
        {
            GameObject car = Obj("CompCar" + i);
            car.tag = "CompCar";
            // Odd-numbered cars sit at x = 3 and even-numbered ones at x = -3; z falls from 27 for
            // CompCar1 to -23 for CompCar11.
            car.transform.position = new Vector3(i % 2 == 0 ? -3 : 3, 0, 32 - 5 * i);
            car.AddComponent<Rigidbody>();
            car.AddComponent<Collider>();
            car.AddComponent<WaypointProgressTracker>();
            MyAICar driver = car.AddComponent<MyAICar>();
            // Speed grows with the grid number: CompCar1 drives at 11 and CompCar11 at 21.
            driver.speed = 10 + i;
            // The driver starts disabled, so the car cannot move until it is enabled;
            // EnableMyAICar is added beside it on every car.
            driver.enabled = false;
            car.AddComponent<EnableMyAICar>();
            compCars[i - 1] = car;
        }

        GameManager gameManager = Obj("GameManager").AddComponent<GameManager>();
        gameManager.positionCounterGo = positionCounter;
        gameManager.placeLabelGo = Label("PlaceLabel");
        gameManager.elimMessagesGo = Label("ElimMessages");
        // Sets the public fields compCar1 to compCar11 by name through reflection; if GameManager
        // lacks one of them, GetField returns null and SetValue throws.
        for (int i = 1; i <= 11; i++) typeof(GameManager).GetField("compCar" + i).SetValue(gameManager, compCars[i - 1]);

        GameObject finishLine = Obj("Finish");
        finishLine.AddComponent<Collider>();
        JFinish finish = finishLine.AddComponent<JFinish>();
        finish.laps = 3;
        finish.gameManager = gameManager;
        finish.raceFinishMenu = raceFinishMenu;
        finish.ports = new JPort[3];
        // Each port's nr equals its array index, which JFinish.PassPort relies on: it advances
        // nextPort only when nr equals it, so the ports must be passed in index order before a
        // finish crossing counts.
        for (int i = 0; i < 3; i++)
        {
            GameObject port = Obj("Port" + i);
            port.AddComponent<Collider>();
            finish.ports[i] = port.AddComponent<JPort>();
            finish.ports[i].finish = finish;
            finish.ports[i].nr = i;
        }
        // The finish and the game manager now point at each other.
        gameManager.finish = finish;

        RaceMode raceMode = Obj("RaceMode").AddComponent<RaceMode>();
        raceMode.compCars = compCars;
        raceMode.positionCounterGo = positionCounter;

        GameObject cameras = Obj("Cameras");
        cameras.AddComponent<EnableImageEffects>();
        cameras.AddComponent<Set_GO_State>();
        // The camera rig and the map camera start inactive; only the animation camera is live at
        // load.
        cameras.SetActive(false);
        GameObject mapCamera = Obj("MapCamera");
        mapCamera.AddComponent<Camera>();
        mapCamera.SetActive(false);
        GameObject animationCamera = Obj("AnimationCamera");
        animationCamera.AddComponent<Camera>();

        GameObject progressBar = Bar<UIProgressBar>("ProgressBar");
        progressBar.GetComponent<UIProgressBar>().alpha = 0;
        GameSettings settings = Settings(progressBar, gameOptions);
        settings.countdownGo = Label("Countdown");
        settings.messagesGo = messages;
        settings.slowTriggers = Obj("SlowTriggers");
        settings.camerasManager = cameras;
        settings.animationCamera = animationCamera;
        settings.mapCamera = mapCamera;
        // IntroAnimation goes on the GameSettings object itself.
        settings.gameObject.AddComponent<IntroAnimation>();

        Obj("MapCameraSwitch").AddComponent<SetActiveMapCamera>().mapCamera = mapCamera;
        NGUIButtonMethods2 raceUI = Obj("RaceUI").AddComponent<NGUIButtonMethods2>();
        raceUI.gameOptions = gameOptions;
        raceUI.raceFinishMenu = raceFinishMenu;

        BottomColliderScript bottom = Obj("BottomCollider").AddComponent<BottomColliderScript>();
        bottom.gameSettings = settings;
        bottom.messagesGo = messages;

        Obj("ScreenCamZone").AddComponent<Screen_Cam_Toggle>();
        GameObject screenCamera = Obj("ScreenCamera");
        // Tagged ScreenCam; no script here is given a reference to it.
        screenCamera.tag = "ScreenCam";
        screenCamera.AddComponent<Camera>();

        JSwitchFS switchFS = Obj("SwitchFS").AddComponent<JSwitchFS>();
        switchFS.toFS = new Texture2D(34, 24) { name = "toFS" };
        switchFS.toWin = new Texture2D(34, 24) { name = "toWin" };

        GameObject rearView = Obj("RearViewCamera");
        rearView.AddComponent<Camera>();
        rearView.AddComponent<InvertCamera>();

        GameObject track = Obj("Track");
        // Two material slots: Asphalt with the track shader, next to which ApplyShader is added,
        // and Grass with the default shader.
        track.AddComponent<MeshRenderer>().sharedMaterials = new[] { Mat("Asphalt", trackShader), Mat("Grass") };
        track.AddComponent<ApplyShader>();

        GameObject props = Obj("Props");
        Obj("Tree", props.transform);
        Obj("Barrier", props.transform);
        // The props get two children, Tree and Barrier, for DetachChildren to act on.
        props.AddComponent<DetachChildren>();

        for (int i = 1; i <= 3; i++)
        {
            GameObject banner = Obj("AdBanner" + i);
            banner.AddComponent<MeshRenderer>();
            // Each banner gets its own three materials, Ad1 to Ad3.
            banner.AddComponent<ChangeAdBannerMat>().MatList = Mats("Ad", 3);
        }
    }
}

/// <summary>
/// The race scene's intro animation, played by the host in place of Unity's animator: its end event
/// calls GameSettings.ActivateCameras 2 s after the scene loads.
/// </summary>
public class IntroAnimation : MonoBehaviour
{
    void Start() { Invoke("AnimationEnded", 2f); }

    /// <summary>
    /// SendMessage reaches only components on this same object, so this call gets to GameSettings
    /// because Race adds the animation to the GameSettings object.
    /// </summary>
    void AnimationEnded() { gameObject.SendMessage("ActivateCameras"); }
}
