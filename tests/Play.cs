using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A game started through the host, played with the host's commands.</summary>
public class Play
{
    readonly StringWriter output = new StringWriter();
    readonly Host host;

    /// <summary>Starts the game and, unless told not to, lets the loader hand over to the garage.</summary>
    public Play(bool toGarage = true)
    {
        Console.SetOut(output);
        host = new Host(output);
        if (toGarage) Run("wait 0.1");
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string command in commands) host.Run(command);
        string printed = output.ToString().Substring(start);
        Assert.DoesNotContain("Exception in ", printed);
        return printed;
    }

    /// <summary>From the garage into a race on hungaroring, waiting until just after GO.</summary>
    public static Play Race(params string[] garageCommands)
    {
        Play play = new Play();
        play.Run(garageCommands);
        play.Run("click UI Load_Level1", "wait 6.5");
        Assert.True(GameSettings.started);
        return play;
    }

    /// <summary>The player's car passes the three ports and crosses the finish line.</summary>
    public string Lap() { return Run("enter Port0 Player", "enter Port1 Player", "enter Port2 Player", "enter Finish Player"); }

    public static GameObject Obj(string name)
    {
        return name == "Player" ? GameObject.FindWithTag("Player") : Engine.Objects.First(o => o.name == name);
    }

    public static T Get<T>(string name) where T : Component { return Obj(name).GetComponent<T>(); }
    public static string Text(string name) { return Get<UILabel>(name).text; }
    public static float Alpha(string name) { return Get<UIWidget>(name).alpha; }
    public static bool On<T>(string name) where T : Behaviour { return Get<T>(name).enabled; }
    public static string Mat(string name) { return Obj(name).transform.Find("Mesh1").GetComponent<Renderer>().sharedMaterial.name; }
}
