/*
 * Drives the loader and garage scenes through Play's host commands and checks what the player sees
 * and what gets saved: the splash hand-over, browsing two car line-ups, paint and material choice,
 * the mode menus, track loading, web links and fullscreen. Each test starts a new Play, which by
 * default waits 0.1 seconds so the loader has handed over to the garage. The later waits give
 * timed transitions time to finish before the assertions run. Saved choices are read back through
 * PlayerPrefs, where -1 or an empty string means nothing was saved.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class GarageTests
{
    [Fact]
    public void LoaderShowsTheSplashUntilTheGarageIsLoaded()
    {
        // Without the hand-over wait, the test can look at the loader itself. At 0.02 seconds
        // level 1 is already reported while the splash texture is still drawn. By 0.04 seconds the
        // splash is gone and no object named InitLevelManager is left.
        Play play = new Play(toGarage: false);
        Assert.Contains("level 1\n", play.Run("wait 0.02", "show"));
        Assert.Contains("texture splash", Engine.Drawn);
        play.Run("wait 0.02");
        Assert.DoesNotContain("texture splash", Engine.Drawn);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "InitLevelManager");
    }

    [Fact]
    public void ArrowsBrowseBothLineUpsAndReturnSavesTheCar()
    {
        Play play = new Play();
        play.Run("wait 0.3");
        Assert.True(On<ChangeCarMat_Sunstorm>("SunstormBody"));
        play.Run("press right", "wait 3");
        Assert.False(On<ChangeCarMat_Sunstorm>("SunstormBody"));
        Assert.True(On<ChangeCarMat_GTBlaze>("GTBlazeBody"));
        // For the second car of the first line-up, the camera is expected near x = 10, hence the
        // 9.5 to 10.5 window.
        Assert.InRange(Obj("Camera").transform.position.x, 9.5f, 10.5f);
        // From the second car, two left arrows and return save car 6. Return also brings up the
        // first mode menu at full alpha, with both paint scripts off.
        play.Run("press left", "wait 0.3", "press left", "press return", "wait 0.3");
        Assert.Equal(6, PlayerPrefs.GetInt("selectedCarPref", -1));
        Assert.Equal(1, Alpha("FirstSelectMenu"));
        Assert.False(On<ChangeCarMat_Sunstorm>("SunstormBody") || On<ChangeCarMat_GTBlaze>("GTBlazeBody"));

        // Up hands over to the second line-up. The camera's second selection script replaces the
        // first, that line-up's first car gets its colour script, and the mode menu hides again.
        play.Run("press up", "wait 0.3");
        Assert.False(On<SelectCarToDrive1>("Camera"));
        Assert.True(On<SelectCarToDrive2>("Camera"));
        Assert.True(On<CarColorLamb>("LambBody"));
        Assert.Equal(0, Alpha("FirstSelectMenu"));
        // One left and return in the second line-up save car 13. Down then gives the camera back
        // to the first line-up and switches that car's paint script off.
        play.Run("press left", "wait 0.3", "press return");
        Assert.True(On<ChangeCarMat_R18>("R18Body"));
        Assert.Equal(13, PlayerPrefs.GetInt("selectedCarPref", -1));
        play.Run("press down", "wait 0.3");
        Assert.True(On<SelectCarToDrive1>("Camera"));
        Assert.False(On<ChangeCarMat_R18>("R18Body"));
    }

    [Fact]
    public void QuickArrowsAndHandOversLeaveOnlyTheShownCarsPaintScriptOn()
    {
        Play play = new Play();
        // The second right comes 0.05 seconds after the first. The expected end is still two cars
        // on, with only that car's paint script left on.
        play.Run("wait 0.3", "press right", "wait 0.05", "press right", "wait 0.5");
        Assert.False(On<ChangeCarMat_GTBlaze>("GTBlazeBody"));
        Assert.True(On<ChangeCarMat_Tsunami>("TsunamiBody"));

        // Right, then up while the first line-up is still moving, then two quick rights. Of both
        // line-ups, only the third car of the second line-up keeps its colour script on.
        play.Run("press right", "press up", "wait 0.05", "press right", "wait 0.05", "press right", "wait 0.5");
        Assert.False(On<ChangeCarMat_Vice>("ViceBody"));
        Assert.False(On<CarColorLamb>("LambBody") || On<CarColorCorvette>("CorvetteBody"));
        Assert.True(On<CarColorBugatti>("BugattiBody"));
    }

    [Fact]
    public void ASavedCarOfTheSecondLineUpOpensItAfterHalfASecond()
    {
        Play play = new Play();
        // A car of the second line-up is saved before m. At 0.1 seconds the first line-up still
        // has the camera; by 0.8 seconds the second line-up has it, with the saved car's colour
        // script on.
        play.Run("press up", "press right", "press return", "press m", "wait 0.1");
        Assert.True(On<SelectCarToDrive1>("Camera"));
        play.Run("wait 0.7");
        Assert.True(On<SelectCarToDrive2>("Camera"));
        Assert.True(On<CarColorCorvette>("CorvetteBody"));
    }

    [Fact]
    public void ScrollBarsPaintTheCarWhichIsSavedWhenTheCarChanges()
    {
        Play play = new Play();
        play.Run("press up", "wait 0.3", "set Red 0.25", "set Green 0.5", "set Blue 0.75");
        Assert.Equal(new Color(0.25f, 0.5f, 0.75f, 1), Get<Renderer>("LambBody").material.color);
        // The sliders paint the shown car at once but write nothing to PlayerPrefs. That car's
        // colour keys are saved only when the arrow moves on to the next car.
        Assert.Equal(-1, PlayerPrefs.GetFloat("redColorLamb", -1));
        play.Run("press right", "wait 0.3");
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("redColorLamb", -1));
        Assert.Equal(0.75f, PlayerPrefs.GetFloat("blueColorLamb", -1));
        // The next car's Red slider reads 0.34. RandomColor must give something other than 0.34
        // grey and must reach both the body and its Mesh1 child.
        Assert.Equal(0.34f, Get<UIScrollBar>("Red").value);

        play.Run("click UI RandomColor");
        Color expected = new Color(Get<UIScrollBar>("Red").value, Get<UIScrollBar>("Green").value, Get<UIScrollBar>("Blue").value, 1);
        Assert.NotEqual(new Color(0.34f, 0.34f, 0.34f, 1), expected);
        Assert.Equal(expected, Get<Renderer>("CorvetteBody").material.color);
        Assert.Equal(expected, Obj("CorvetteBody").transform.Find("Mesh1").GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void MaterialsStepWithWrapAndTheRebelWindowAppliesAfterATenth()
    {
        Play play = new Play();
        play.Run("wait 0.3", "click SunstormBody NextMaterial");
        Assert.Equal("SunstormPaint2", Mat("SunstormBody"));
        // Paint2, back to Paint1, then Paint4 shows that stepping wraps over four materials. The
        // saved number is 3 because it counts from 0.
        play.Run("click SunstormBody PrevMaterial", "click SunstormBody PrevMaterial");
        Assert.Equal("SunstormPaint4", Mat("SunstormBody"));
        Assert.Equal(3, PlayerPrefs.GetInt("MatNumberSunstorm", -1));

        Assert.Contains("window CAR PAINT", Engine.Drawn);
        // The window's < button saves the material number at once, but the mesh changes only after
        // 0.1 seconds. The > button then wraps from the fourth material back to the first.
        play.Run("gui <");
        Assert.Equal(3, PlayerPrefs.GetInt("MatNumberRebel", -1));
        Assert.Equal("RebelPaint1", Mat("RebelBody"));
        play.Run("wait 0.1");
        Assert.Equal("RebelPaint4", Mat("RebelBody"));
        play.Run("gui >", "wait 0.1");
        Assert.Equal("RebelPaint1", Mat("RebelBody"));
    }

    [Fact]
    public void ModeMenusSaveTheModeAndOToggleTheOptions()
    {
        Play play = new Play();
        // Each mode button saves its choice at the click itself; the clicks at the end, with no
        // wait, still find their prefs written. The waits are only for the menus' alpha.
        play.Run("press return", "click UI RaceMode", "wait 0.3");
        Assert.Equal("Race", PlayerPrefs.GetString("raceModePref", ""));
        Assert.Equal(0, Alpha("FirstSelectMenu"));
        Assert.Equal(1, Alpha("RaceOptions"));
        play.Run("click UI RaceMode2", "wait 0.3");
        Assert.Equal(1, Alpha("SceneSelect"));
        Assert.Equal(0, Alpha("RaceOptions"));
        play.Run("click UI CloseSceneSelect", "press return", "click UI EliminationMode", "wait 0.3");
        Assert.Equal(0, Alpha("SceneSelect"));
        Assert.Equal(1, Alpha("EliminationOptions"));
        play.Run("click UI TimedElimination", "wait 0.3");
        Assert.Equal("TimedElim", PlayerPrefs.GetString("elimModePref", ""));
        Assert.Equal(0, Alpha("EliminationOptions"));
        play.Run("click UI EveryLapElimination", "click UI TestDrive");
        Assert.Equal("EveryLapElim", PlayerPrefs.GetString("elimModePref", ""));
        Assert.Equal("TestDrive", PlayerPrefs.GetString("raceModePref", ""));

        // O shows the game options and moves EnterToSelect from y 13 down to -15; a second o
        // undoes both.
        play.Run("press o", "wait 0.3");
        Assert.Equal(1, Alpha("GameOptions"));
        Assert.Equal(-15, Obj("EnterToSelect").transform.localPosition.y);
        play.Run("press o", "wait 0.3");
        Assert.Equal(0, Alpha("GameOptions"));
        Assert.Equal(13, Obj("EnterToSelect").transform.localPosition.y);
    }

    [Fact]
    public void EachTrackButtonLoadsItsLevelAndMBeforeTheStartGoesBack()
    {
        Play play = new Play();
        for (int track = 1; track <= 6; track++)
        {
            play.Run("click UI Load_Level" + track, "wait 0.1");
            // Load_Level1 to Load_Level6 load levels 2 to 7. M pressed 0.1 seconds into a track,
            // long before the start, returns to level 1.
            Assert.Equal(track + 1, Application.loadedLevel);
            play.Run("press m", "wait 0.1");
            Assert.Equal(1, Application.loadedLevel);
        }
        play.Run("click UI LoadLevel1", "wait 0.1");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void WebLinksOpenTheBrowser()
    {
        Play play = new Play(toGarage: false);
        string opened = play.Run("click LoaderUI GoToY8", "click UI GoToSeldeliaGames", "click UI GoToDownloadGame");
        // All three buttons are clicked before any wait, with the loader still showing, and each
        // must print one OpenURL line.
        Assert.Equal(3, opened.Split('\n').Count(line => line.StartsWith("OpenURL http://www.")));
    }

    [Fact]
    public void FTogglesFullscreen()
    {
        Play play = new Play();
        // F switches to 1920x1080 fullscreen, and a second f goes back to a window 1024 pixels
        // wide.
        Assert.Contains("SetResolution 1920x1080 fullscreen", play.Run("press f"));
        Assert.True(Screen.fullScreen);
        play.Run("press f");
        Assert.False(Screen.fullScreen);
        Assert.Equal(1024, Screen.width);
    }
}
