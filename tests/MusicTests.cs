/*
 * Checks the in-race music player. Song buttons load an audio bundle from the folder named by
 * WWW_ROOT, then play, skip, wrap, pause and set volumes, saving those choices to PlayerPrefs.
 * Track resets the static downloaded flag, which would otherwise carry over from an earlier test,
 * and opens the first track, so every test starts in a race without the bundle. WithoutServer
 * swaps in an empty folder so the download fails.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Play;

public class MusicTests
{
    static AudioSource Music() { return Get<AudioSource>("GameSettings"); }

    /// <summary>Runs the commands with the asset server's folder empty.</summary>
    static string WithoutServer(Play play, params string[] commands)
    {
        // The old value is kept so finally can restore it even when a command throws. If the
        // variable was unset, setting null removes it again.
        string root = Environment.GetEnvironmentVariable("WWW_ROOT");
        Environment.SetEnvironmentVariable("WWW_ROOT", Directory.CreateTempSubdirectory().FullName);
        try
        {
            return play.Run(commands);
        }
        finally
        {
            Environment.SetEnvironmentVariable("WWW_ROOT", root);
        }
    }

    static Play Track()
    {
        GameSettings.bundle_AudioClips_Downloaded = false;
        Play play = new Play();
        play.Run("click UI Load_Level1", "wait 0.1");
        return play;
    }

    [Fact]
    public void TracksFromTheBundlePlaySkipAndPause()
    {
        Play play = Track();
        play.Run("click GameSettings PlayPauseMusic");
        Assert.Equal("Loading...", Text("TrackLabel"));
        Assert.Equal("II", Text("PlayPauseLabel"));
        // Right after the click the label reads Loading... and the button II. Once the 0.1-second
        // wait lets the bundle arrive, the first track plays at volume 0.2.
        Assert.Contains("Play Track1 at volume 0.2", play.Run("wait 0.1"));
        Assert.Equal("Track 1", Text("TrackLabel"));
        Assert.True(GameSettings.bundle_AudioClips_Downloaded);

        Assert.Contains("Play Track2", play.Run("click GameSettings NextSong", "wait 0.1"));
        Assert.Equal("Track 2", Text("TrackLabel"));
        // The saved song number counts from 0, so Track2 is stored as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("SongNumber", -1));
        play.Run("set MusicSlider 0.5", "set CarSoundSlider 0.3");
        Assert.Equal(0.5f, Music().volume);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("musicVolume", -1));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("carSoundVolume", -1));

        // Pausing prints Pause, flips the label to > and saves the music as Off.
        Assert.Contains("Pause Track2", play.Run("click GameSettings PlayPauseMusic"));
        Assert.False(Music().isPlaying);
        Assert.Equal(">", Text("PlayPauseLabel"));
        Assert.Equal("Off", PlayerPrefs.GetString("gameMusicIs", ""));
    }

    [Fact]
    public void ATrackChosenDuringTheDownloadIsPlayedOnceItEnds()
    {
        Play play = Track();
        string played = play.Run("click GameSettings PlayPauseMusic", "click GameSettings NextSong", "wait 0.1");
        // A NextSong click during the download changes the chosen song. So only one Play line
        // appears, and it is for the second track.
        Assert.Single(played.Split('\n'), line => line.StartsWith("Play "));
        Assert.Equal("Track2", Music().clip.name);
    }

    [Fact]
    public void SongNumbersWrapAndMusicLeftOnPlaysAtTheNextStartFromTheKeptBundle()
    {
        Play play = Track();
        play.Run("click GameSettings PrevSong", "wait 0.1");
        // Prev from the first song wraps to the ninth, saved as 8, and Next from there wraps back
        // to Track1.
        Assert.Equal("Track9", Music().clip.name);
        Assert.Equal(8, PlayerPrefs.GetInt("SongNumber", -1));
        play.Run("click GameSettings NextSong", "wait 0.1");
        Assert.Equal("Track1", Music().clip.name);
        Assert.Equal("On", PlayerPrefs.GetString("gameMusicIs", ""));

        // The folder is empty after x restarts the level, yet Track1 still plays. The bundle
        // downloaded earlier is kept, and the saved On starts the music without a click.
        Assert.Contains("Play Track1", WithoutServer(play, "press x", "wait 0.1"));
        Assert.Equal("II", Text("PlayPauseLabel"));
    }

    [Fact]
    public void AMissingBundleIsLoggedAndTheNextPressTriesAgain()
    {
        Play play = Track();
        string failed = WithoutServer(play, "click GameSettings PlayPauseMusic", "wait 0.1");
        // A failed download logs the open error, plays nothing and leaves the flag false, so the
        // next click downloads again.
        Assert.Contains("Couldn't open file", failed);
        Assert.DoesNotContain("Play", failed);
        Assert.False(GameSettings.bundle_AudioClips_Downloaded);
        Assert.Contains("Play Track1", play.Run("click GameSettings PlayPauseMusic", "wait 0.1"));
    }
}
