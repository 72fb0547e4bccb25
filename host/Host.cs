/*
 * Runs the game from text commands, one per line, and advances the world only through Engine.Frame
 * in 0.02 s steps. Run splits each line into a command, an object name and an argument. It handles
 * key and timing commands itself and passes object actions to Act, which always ends with one
 * frame. Find resolves names for both acting and printing and reports misses itself. The Show
 * overloads print scene or component state, with floats formatted by Format.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays Unity's part: registers the scenes, loads scene 0, and runs the game on typed commands
/// (keys, NGUI button presses, IMGUI clicks, slider values, driving, triggers) at 50 frames a second.
/// </summary>
public class Host
{
    /// <summary>
    /// Length of one frame in seconds, so "wait 1" runs 50 frames.
    /// </summary>
    const float FrameTime = 0.02f;
    readonly TextWriter output;

    public Host(TextWriter output)
    {
        this.output = output;
        // A WWW_ROOT that the caller has already set is kept.
        if (Environment.GetEnvironmentVariable("WWW_ROOT") == null)
            Environment.SetEnvironmentVariable("WWW_ROOT", Path.Combine(AppContext.BaseDirectory, "www"));
        Engine.Reset();
        // Registering comes before Boot so that level 0 exists when it is booted.
        Scenes.Register();
        Engine.Boot(0);
    }

    /// <summary>Runs one command line; false once it is quit.</summary>
    public bool Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return true;
        // For "set MusicSlider 0.5", rest is "MusicSlider 0.5" and args holds "MusicSlider" and
        // "0.5", so object names cannot contain spaces but the last argument can.
        string[] words = line.Split(' ', 2);
        string command = words[0], rest = words.Length > 1 ? words[1].Trim() : "";
        string[] args = rest.Split(' ', 2);
        switch (command)
        {
            case "quit":
                return false;
            case "wait":
                // Seconds round to whole frames, e.g. 1.5 gives 75 frames; zero or a negative time
                // runs none, and text float.Parse cannot read throws out of Run.
                for (int i = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / FrameTime); i > 0; i--) Engine.Frame(FrameTime);
                break;
            case "press":
                // The key is down for one frame and up the next, so scripts can see both GetKey
                // and GetKeyUp; hold and release split the two for keys kept down across waits.
                Input.KeyDown(rest);
                Engine.Frame(FrameTime);
                Input.KeyUp(rest);
                Engine.Frame(FrameTime);
                break;
            case "hold":
                Input.KeyDown(rest);
                Engine.Frame(FrameTime);
                break;
            case "release":
                Input.KeyUp(rest);
                Engine.Frame(FrameTime);
                break;
            case "gui":
                Engine.ClickGui(rest);
                Engine.Frame(FrameTime);
                break;
            case "show":
                if (rest.Length == 0) Show();
                else Show(Find(rest));
                break;
            case "prefs":
                foreach (var pref in PlayerPrefs.All) output.WriteLine(pref.Key + " = " + Format(pref.Value));
                break;
            case "click":
            case "set":
            case "move":
            case "enter":
            case "exit":
                // A name Find cannot resolve is reported by Find, and no frame runs.
                if (args.Length < 2) output.WriteLine("usage: " + command + " OBJECT " + (command == "enter" || command == "exit" ? "OBJECT" : command == "click" ? "METHOD" : "VALUE"));
                else if (Find(args[0]) is GameObject target) Act(command, target, args[1]);
                break;
            default:
                output.WriteLine("unknown command: " + command);
                break;
        }
        return true;
    }

    void Act(string command, GameObject target, string argument)
    {
        switch (command)
        {
            case "click":
                target.SendMessage(argument);
                break;
            case "set":
                // Anything that is not a popup is taken as a progress bar, sliders and scroll bars
                // included, and gets the parsed float.
                if (target.GetComponent<UIPopupList>() is UIPopupList popup) popup.value = argument;
                else target.GetComponent<UIProgressBar>().value = float.Parse(argument, CultureInfo.InvariantCulture);
                break;
            case "move":
                target.transform.position += target.transform.forward * float.Parse(argument, CultureInfo.InvariantCulture);
                break;
            default:
                // Delivers the second object's Collider as a trigger contact; if that object is
                // missing nothing is sent, but the frame below still runs.
                if (Find(argument) is GameObject other)
                    target.SendMessage(command == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider>());
                break;
        }
        Engine.Frame(FrameTime);
    }

    /// <summary>An object of the scene by name, inactive ones included; Player is the spawned car.</summary>
    GameObject Find(string name)
    {
        // Player is looked up by tag rather than by name; other names take the first match, so a
        // duplicated name reaches only one object.
        GameObject go = name == "Player" ? GameObject.FindWithTag("Player") : Engine.Objects.FirstOrDefault(o => o.name == name);
        if (go == null) output.WriteLine("no object " + name);
        return go;
    }

    static string Format(object value)
    {
        // Floats get at most three decimals and a dot, e.g. 0.5f prints "0.5" and 1f prints "1".
        return value is float f ? f.ToString("0.###", CultureInfo.InvariantCulture) : value.ToString();
    }

    void Show()
    {
        output.WriteLine("level " + Application.loadedLevel);
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            UIWidget widget = go.GetComponent<UIWidget>();
            // Empty labels and widgets at alpha 0 print nothing; the last branch excludes labels
            // so that an empty one prints no alpha line, while popups print at any alpha.
            if (widget is UILabel label && label.text.Length > 0) output.WriteLine(go.name + ": " + label.text);
            else if (widget is UIProgressBar bar && bar.alpha > 0) output.WriteLine(go.name + " value " + Format(bar.value));
            else if (widget is UIPopupList popup) output.WriteLine(go.name + " value " + popup.value);
            else if (widget != null && !(widget is UILabel) && widget.alpha > 0) output.WriteLine(go.name + " alpha " + Format(widget.alpha));
        }
        foreach (string drawn in Engine.Drawn) output.WriteLine("gui " + drawn);
    }

    void Show(GameObject go)
    {
        if (go == null) return;
        output.WriteLine(go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position);
        foreach (Component c in go.GetComponents<Component>())
        {
            string line = c.GetType().Name;
            if (c is Behaviour b) line += b.enabled ? " on" : " off";
            if (c is Renderer r) line += " " + string.Join(", ", r.sharedMaterials.Select(m => m == null ? "none" : m.name + " " + m.color));
            if (c is UILabel l) line += " \"" + l.text + "\"";
            else if (c is UIProgressBar bar) line += " value " + Format(bar.value) + " alpha " + Format(bar.alpha);
            else if (c is UIPopupList popup) line += " value " + popup.value;
            else if (c is UIWidget w) line += " alpha " + Format(w.alpha);
            if (c is AudioSource a) line += " " + (a.clip == null ? "no clip" : a.clip.name) + (a.isPlaying ? " playing" : " stopped") + " volume " + Format(a.volume);
            if (c is Camera cam) line += " projection[0,0] " + Format(cam.projectionMatrix[0, 0]);
            output.WriteLine("  " + line);
        }
        // Then come the renderers of direct children, such as a car body's Mesh1 and Mesh2.
        foreach (Renderer r in go.transform.Cast<Transform>().Select(t => t.GetComponent<Renderer>()).Where(r => r != null))
            output.WriteLine("  " + r.name + " " + string.Join(", ", r.sharedMaterials.Select(m => m.name + " " + m.color)));
    }
}
