/*
 * Plays races on the first track through Play's commands and checks the start sequence, port and
 * lap counting, ranking, both elimination modes, the finish menu, settings and scenery. Race waits
 * 6.5 seconds after loading, which lands just after GO. Otherwise, timings here count from the
 * track load. Enter and exit commands fire a trigger object against a car, and Lap passes the
 * three ports in order and then the finish.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class RaceTests
{
    /// <summary>
    /// Garage clicks that choose every-lap elimination before Race loads the track.
    /// </summary>
    static readonly string[] EveryLapElimination = { "press return", "click UI EliminationMode", "click UI EveryLapElimination" };

    static bool Active(string name) { return Obj(name).activeInHierarchy; }
    /// <summary>
    /// Counts the rivals by their CompCar tag; a removed rival is expected to drop out of this
    /// count.
    /// </summary>
    static int CompCarsLeft() { return GameObject.FindGameObjectsWithTag("CompCar").Length; }

    [Fact]
    public void RaceCarsSortBySmallestProgressFirst()
    {
        // Progress values 5, -2 and 9 must sort to a, b, c: ascending, with the negative value
        // first.
        ArrayList cars = new ArrayList { new RaceCar(5, "b"), new RaceCar(-2, "a"), new RaceCar(9, "c") };
        cars.Sort();
        Assert.Equal("abc", string.Concat(cars.Cast<RaceCar>().Select(car => car.name)));
    }

    [Fact]
    public void TheSavedCarSpawnsWithItsSavedPaintAndTheMapCamera()
    {
        Play play = new Play();
        // Paints the second line-up's first car, saves it with return and loads the track. At 0.1
        // seconds the player's car is its clone.
        play.Run("press up", "wait 0.3", "set Red 0.2", "set Green 0.4", "set Blue 0.6", "press return", "click UI Load_Level1", "wait 0.1");
        GameObject car = Obj("Player");
        Assert.Equal("Lamb(Clone)", car.name);
        // The spawn height is checked to three decimals. The saved colour sits on the shared
        // material, and the map camera turns on between 0.1 and 0.4 seconds.
        Assert.Equal(0.895f, car.transform.position.y, 3);
        Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 1), car.GetComponent<Renderer>().sharedMaterial.color);
        Assert.False(Active("MapCamera"));
        play.Run("wait 0.3");
        Assert.True(Active("MapCamera"));
    }

    [Fact]
    public void TheSavedMaterialGoesOnTheSpawnedCar()
    {
        Play play = new Play();
        play.Run("wait 0.3", "click SunstormBody NextMaterial", "click UI Load_Level2", "wait 0.1");
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal("SunstormPaint2", Mat("Player"));
    }

    [Fact]
    public void IntroThenCountdownThenGoStartsTheRace()
    {
        Play play = new Play();
        // At 1.5 seconds the intro camera runs while the race cameras and slow triggers are off.
        // By 2.5 seconds the cameras have swapped and the countdown is blank.
        play.Run("click UI Load_Level1", "wait 1.5");
        Assert.True(Active("AnimationCamera"));
        Assert.False(Active("Cameras"));
        Assert.False(Active("SlowTriggers"));
        play.Run("wait 1");
        Assert.False(Active("AnimationCamera"));
        Assert.True(Active("Cameras"));
        Assert.Equal("", Text("Countdown"));
        foreach (string count in new[] { "3", "2", "1" })
        {
            // The countdown shows 3, 2 and 1 at 3.5, 4.5 and 5.5 seconds, with the race not
            // started and the rival AI off.
            play.Run("wait 1");
            Assert.Equal(count, Text("Countdown"));
            Assert.False(GameSettings.started);
            Assert.False(On<MyAICar>("CompCar1"));
        }
        // GO at 6.5 seconds starts the race, plays the skid sound at 0.6, turns the rival AI on
        // and turns its enabler off.
        string sounds = play.Run("wait 1");
        Assert.Equal("GO !", Text("Countdown"));
        Assert.True(GameSettings.started);
        Assert.Contains("Play Skid at volume 0.6", sounds);
        Assert.True(On<MyAICar>("CompCar1"));
        Assert.False(On<EnableMyAICar>("CompCar1"));
        // GO is cleared by 11 seconds, but the slow triggers stay off until 11.5.
        play.Run("wait 4.5");
        Assert.Equal("", Text("Countdown"));
        Assert.False(Active("SlowTriggers"));
        play.Run("wait 0.5");
        Assert.True(Active("SlowTriggers"));
    }

    [Fact]
    public void ThePositionCounterRanksThePlayerAmongTheCarsLeft()
    {
        Play play = Race();
        Assert.Equal("12/12", Text("PositionCounter"));
        // A rival that hits BottomCollider is gone within 5 seconds, and the counter drops from
        // 12/12 to 11/11 with the player still last. Moving the player 10000 ahead then gives
        // 1/11.
        play.Run("enter BottomCollider CompCar4", "wait 5");
        Assert.False(Active("CompCar4"));
        Assert.Equal("11/11", Text("PositionCounter"));
        play.Run("move Player 10000", "wait 0.3");
        Assert.Equal("1/11", Text("PositionCounter"));
    }

    [Fact]
    public void PortsCountOnlyInOrderAndOnlyAfterGo()
    {
        Play play = new Play();
        // Port0 entered at 1 second, before GO, does not count. After GO, Port1 fails while Port0
        // is unpassed, and Port0 entered twice counts once. Port2 is refused while Port1 is
        // missing.
        play.Run("click UI Load_Level1", "wait 1", "enter Port0 Player");
        Assert.False(Get<JPort>("Port0").passed);
        play.Run("wait 5.5", "enter Port1 Player");
        Assert.False(Get<JPort>("Port1").passed);
        play.Run("enter Port0 Player", "enter Port0 Player", "enter Port2 Player");
        Assert.True(Get<JPort>("Port0").passed);
        Assert.False(Get<JPort>("Port2").passed);
        play.Run("enter Port1 Player");
        Assert.True(Get<JPort>("Port1").passed);
    }

    [Fact]
    public void ThreeFullLapsOfThePlayerFinishTheRaceWithTheFinalPlace()
    {
        Play play = Race();
        // This first lap skips Port2, so its finish crossing adds no lap. A full lap's crossing
        // leaves Port2 unpassed again, so the ports start over each lap.
        play.Run("move Player 10000", "wait 5", "enter Port0 Player", "enter Port1 Player", "enter Finish Player");
        play.Lap();
        Assert.False(Get<JPort>("Port2").passed);
        play.Lap();
        // A rival crossing the finish does not end the player's race; only the player's third full
        // lap opens the menu with 1 st.
        play.Run("enter Port0 Player", "enter Port1 Player", "enter Port2 Player", "enter Finish CompCar1", "wait 0.3");
        Assert.Equal(0, Alpha("RaceFinishMenu"));
        Assert.Equal("", Text("PlaceLabel"));
        play.Run("enter Finish Player", "wait 0.3");
        Assert.Equal(1, Alpha("RaceFinishMenu"));
        Assert.Equal("1 st", Text("PlaceLabel"));
    }

    [Fact]
    public void TestDriveHasNoRivalsRankingOrFinish()
    {
        // In TestDrive no rivals spawn and the counter reads -/-; four laps still bring no finish
        // menu.
        Play play = Race("press return", "click UI TestDrive");
        Assert.Equal("-/-", Text("PositionCounter"));
        Assert.Equal(0, CompCarsLeft());
        play.Run("wait 5.5");
        for (int lap = 0; lap < 4; lap++) play.Lap();
        play.Run("wait 0.3");
        Assert.Equal(0, Alpha("RaceFinishMenu"));
        Assert.Equal("-/-", Text("PositionCounter"));
    }

    [Fact]
    public void EveryLapEliminatesTheLastCarUntilThePlayerIsAlone()
    {
        Play play = Race(EveryLapElimination);
        // Far ahead, the player stays first. Each of 11 laps removes one rival, from 10 left down
        // to 0, and the last removal shows the finish menu with 1 st.
        play.Run("move Player 10000", "wait 5.3");
        for (int left = 10; left >= 0; left--)
        {
            Assert.Equal(0, Alpha("RaceFinishMenu"));
            play.Lap();
            Assert.Equal(left, CompCarsLeft());
            Assert.Equal("Comp Car was eliminated!", Text("ElimMessages"));
            play.Run("wait 0.3");
        }
        Assert.Equal(1, Alpha("RaceFinishMenu"));
        Assert.Equal("1 st", Text("PlaceLabel"));
    }

    [Fact]
    public void ThePlayerInLastPlaceIsEliminated()
    {
        Play play = Race(EveryLapElimination);
        // Without moving, the player is last after the first lap and is the one eliminated. All 11
        // rivals stay, and the place reads 12 th.
        play.Run("wait 5.3");
        play.Lap();
        play.Run("wait 0.3");
        Assert.Equal("You were eliminated!", Text("ElimMessages"));
        Assert.Equal(11, CompCarsLeft());
        Assert.Equal(1, Alpha("RaceFinishMenu"));
        Assert.Equal("12 th", Text("PlaceLabel"));
    }

    [Fact]
    public void TimedEliminationRemovesTheLastCarEachIntervalToTheEnd()
    {
        Play play = Race("press return", "click UI EliminationMode", "click UI TimedElimination");
        // From GO the message clears by 10 seconds and the first rival goes at 90. The next
        // message is up by 101, and the second removal falls between 149 and 150, 60 seconds after
        // the first.
        Assert.Equal("First elimination in 90 seconds!", Text("ElimMessages"));
        play.Run("move Player 100000", "wait 10");
        Assert.Equal("", Text("ElimMessages"));
        play.Run("wait 80");
        Assert.False(Active("CompCar1"));
        Assert.Equal(10, CompCarsLeft());
        Assert.Equal("Comp Car was eliminated!", Text("ElimMessages"));
        play.Run("wait 11");
        Assert.Equal("Next elimination in 50 seconds", Text("ElimMessages"));
        play.Run("wait 48");
        Assert.Equal(10, CompCarsLeft());
        play.Run("wait 1");
        Assert.Equal(9, CompCarsLeft());
        // Nine more removals, one every 60 seconds, end at 690 seconds, so at 691 no rival is left
        // and the player finishes 1 st.
        play.Run("wait 541");
        Assert.Equal(0, CompCarsLeft());
        Assert.Equal(1, Alpha("RaceFinishMenu"));
        Assert.Equal("1 st", Text("PlaceLabel"));
    }

    [Fact]
    public void TheFinishMenuButtons()
    {
        Play play = Race();
        play.Run("move Player 10000", "wait 5.3");
        for (int lap = 0; lap < 3; lap++) play.Lap();
        // The options widget hides the finish menu. Restart reloads level 2 with the race not
        // started, and LoadCarSelectMenu returns to level 1.
        play.Run("click RaceUI ShowGameOptionsWidget", "wait 0.3");
        Assert.Equal(1, Alpha("GameOptions"));
        Assert.Equal(0, Alpha("RaceFinishMenu"));
        play.Run("click RaceUI CloseGameOptions", "wait 0.3");
        Assert.Equal(0, Alpha("GameOptions"));
        string opened = play.Run("click RaceUI GoToSeldeliaGames", "click RaceUI GoToDownloadGame");
        Assert.Equal(2, opened.Split('\n').Count(line => line.StartsWith("OpenURL http://www.game-studio.example/")));
        play.Run("click RaceUI RestartLoadedLevel");
        Assert.Equal(2, Application.loadedLevel);
        Assert.False(GameSettings.started);
        play.Run("click RaceUI LoadCarSelectMenu");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void UnitsAndTransmissionAreSavedAndReadAtStart()
    {
        Play play = Race();
        // Units and transmission set static flags and labels. After x restarts the level, the Kmh
        // and manual choices are read back from the saved prefs.
        play.Run("set SpeedUnits Kmh", "set Transmission Manual");
        Assert.False(CarController2.mph);
        Assert.False(Drivetrain.automatic);
        Assert.Equal("Kmh", Text("MPHKmhLabel"));
        Assert.Equal("MT", Text("TransmissionLabel"));
        play.Run("press x", "wait 0.1");
        Assert.False(CarController2.mph);
        Assert.False(Drivetrain.automatic);
        play.Run("set SpeedUnits MPH", "set Transmission Automatic");
        Assert.True(CarController2.mph);
        Assert.True(Drivetrain.automatic);
        Assert.Equal("AT", Text("TransmissionLabel"));
    }

    [Fact]
    public void HelpRestartMenuAndClearingThePrefs()
    {
        Play play = Race();
        play.Run("press h");
        Assert.Contains("window HELP", Engine.Drawn);
        Assert.Contains("label M - CAR SELECT", Engine.Drawn);
        play.Run("press h");
        Assert.DoesNotContain("window HELP", Engine.Drawn);

        // X restarts the track at level 2 with the race not started. The 6.5-second wait reaches
        // GO again before m is tried.
        play.Run("press x");
        Assert.Equal(2, Application.loadedLevel);
        Assert.False(GameSettings.started);
        // The first m only shows a prompt, which clears after 5 seconds. An m after that shows the
        // prompt again, and only a second m while it shows goes to level 1.
        play.Run("wait 6.5", "press m");
        Assert.Equal("Press M again to go to Menu Level", Text("Messages"));
        play.Run("wait 5");
        Assert.Equal("", Text("Messages"));
        play.Run("press m");
        Assert.Equal(2, Application.loadedLevel);
        play.Run("press m");
        Assert.Equal(1, Application.loadedLevel);

        // F5 leaves a car sound volume of 0.6 saved, while shift with F5 deletes it.
        play.Run("press f5");
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("carSoundVolume", -1));
        play.Run("hold left shift", "press f5", "release left shift");
        Assert.Equal(-1, PlayerPrefs.GetFloat("carSoundVolume", -1));
    }

    [Fact]
    public void TheKillZoneRemovesACompCarAndRestartsForThePlayer()
    {
        Play play = Race();
        play.Run("enter BottomCollider CompCar3");
        Assert.False(Active("CompCar3"));
        // A rival on BottomCollider is removed at once. For the player the message shows by 1.9
        // seconds while the race still runs; by 2.1 the level has restarted with that rival back.
        play.Run("enter BottomCollider Player", "wait 1.9");
        Assert.Equal("Car out of track ... Restarting level !", Text("Messages"));
        Assert.True(GameSettings.started);
        play.Run("wait 0.2");
        Assert.False(GameSettings.started);
        Assert.True(Active("CompCar3"));
    }

    [Fact]
    public void TheScreenCameraShowsOnlyWhileThePlayerIsInItsZone()
    {
        Play play = Race();
        Assert.False(Active("ScreenCamera"));
        // Only the player's car turns the screen camera on; a rival in the zone does not.
        play.Run("enter ScreenCamZone CompCar1");
        Assert.False(Active("ScreenCamera"));
        play.Run("enter ScreenCamZone Player");
        Assert.True(Active("ScreenCamera"));
        play.Run("exit ScreenCamZone Player");
        Assert.False(Active("ScreenCamera"));
    }

    [Fact]
    public void TheFullscreenIconAndFSwitchTheWindow()
    {
        Play play = Race();
        Assert.Contains("button toFS", Engine.Drawn);
        // The toFS button goes fullscreen within 0.02 seconds and is then drawn as toWin; f
        // returns to a 1024-wide window.
        play.Run("gui toFS", "wait 0.02");
        Assert.True(Screen.fullScreen);
        Assert.Contains("button toWin", Engine.Drawn);
        play.Run("press f");
        Assert.False(Screen.fullScreen);
        Assert.Equal(1024, Screen.width);
    }

    [Fact]
    public void TrackSceneryShadowMirrorShadersPropsAndBanners()
    {
        Play play = Race();
        play.Run("move Player 10");
        Transform car = Obj("Player").transform;
        // After a move, the blob shadow keeps the projector point's z and sits 6.6 above it.
        Assert.Equal(car.Find("ProjectorPoint").position.z + 0, car.Find("BlobShadow").position.z, 3);
        Assert.Equal(car.Find("ProjectorPoint").position.y + 6.6f, car.Find("BlobShadow").position.y, 3);
        // A negative [0,0] entry flips the rear view left to right, unlike the intro camera's
        // positive one.
        Assert.True(Get<Camera>("RearViewCamera").projectionMatrix[0, 0] < 0);
        Assert.True(Get<Camera>("AnimationCamera").projectionMatrix[0, 0] > 0);
        Assert.Equal(new[] { "Track/Blend", "Diffuse" }, Get<Renderer>("Track").sharedMaterials.Select(m => m.shader.name));
        // No Props object remains, yet Tree is present at the root of the scene; each ad banner's
        // material name starts with Ad.
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Props");
        Assert.Null(Obj("Tree").transform.parent);
        for (int i = 1; i <= 3; i++) Assert.StartsWith("Ad", Get<Renderer>("AdBanner" + i).sharedMaterial.name);
    }
}
