// The engine's part, played by a console program: builds a scene, runs frames of 1/60 s and
// feeds the input commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
    public const float Step = 1f / 60;

    /// <summary>The scene's own objects, inactive ones and prefabs included, for show.</summary>
    public static readonly List<GameObject> Built = new List<GameObject>();

    /// <summary>The cameras a tap is aimed through, in order of preference.</summary>
    public static readonly List<Camera> Cameras = new List<Camera>();

    public static void Load(string scene, string prefsFile)
    {
        // Reset comes first because it clears Output and turns on loading, so nothing printed
        // while the scene is built; Loaded runs last, so scripts wake only once every wired object
        // exists.
        Engine.Reset();
        Built.Clear();
        Cameras.Clear();
        PlayerPrefs.Open(prefsFile);
        // A fixed seed makes the same command lines give the same output on each run.
        UnityEngine.Random.InitState(1);
        if (scene == "MainMenu")
            Scenes.MainMenu();
        else if (scene == "StartText")
            Scenes.StartText();
        else
            throw new ArgumentException("no scene " + scene);
        Engine.Loaded();
    }

    public static void Run(float seconds)
    {
        // Seconds are rounded to whole frames: wait 1 gives 60 frames, wait 0.01 gives
        // Math.Round(0.6) = 1, and wait 0.005 gives none. The loop also stops once a script asks
        // to quit.
        for (int i = (int)Math.Round(seconds / Step); i > 0 && !Application.quitRequested; i--)
            Engine.Frame(Step);
    }

    /// <summary>A touch and a left click, for one frame, on the object's screen point through the
    /// first camera whose ray there hits it (else the first that sees it).</summary>
    public static void Tap(string name)
    {
        GameObject target = GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
        Vector3? point = null;
        // OrderBy puts false before true, so cameras without the MainCamera tag are tried first
        // and the main camera last; inactive cameras are skipped.
        foreach (Camera cam in Cameras.Where(c => c.gameObject.activeInHierarchy).OrderBy(c => c.tag == "MainCamera"))
        {
            Vector3 p = cam.WorldToScreenPoint(target.transform.position);
            if (p.z <= 0 || p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height)
                continue;
            // The first camera that has the object on screen is kept as a fallback. A later camera
            // replaces it only if its ray hits the object's own collider.
            point = point ?? p;
            if (Physics.Raycast(cam.ScreenPointToRay(p), out RaycastHit hit, float.PositiveInfinity, ~0) && hit.transform == target.transform)
            {
                point = p;
                break;
            }
        }
        Vector3 at = point ?? new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Input.touches = new[] { new Touch { position = at, phase = TouchPhase.Began } };
        Input.mousePosition = new Vector3(at.x, at.y, 0);
        // Input.EndFrame clears the touch and the button after this one frame. Engine.Frame turns
        // the button into OnMouseDown on whatever the main camera's ray hits.
        Input.mouseButtonsDown.Add(0);
        Engine.Frame(Step);
    }

    public static void Key(string name)
    {
        // An unknown key name makes Enum.Parse throw an ArgumentException, which Program prints.
        Input.keysUp.Add(Enum.Parse<KeyCode>(name));
        Engine.Frame(Step);
    }

    public static string Show(string name)
    {
        // The fallback to Built reaches objects that Find does not return, such as inactive ones,
        // matched by exact name.
        GameObject o = GameObject.Find(name) ?? Built.FirstOrDefault(b => b && b.name == name);
        if (!o)
            return name + " not found";
        string alpha = o.renderer ? $" alpha {o.renderer.material.color.a:F2}" : o.GetComponent<TextMesh>() ? $" alpha {o.GetComponent<TextMesh>().color.a:F2}" : "";
        return $"{name} {(o.activeInHierarchy ? "active" : "inactive")} at {o.transform.position} rotation {o.transform.eulerAngles}{alpha}";
    }

    public static void Command(string line, TextWriter output)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Numbers are read in the invariant culture, so the dot is the decimal sign whatever the
        // machine's locale.
        Func<int, float> num = i => float.Parse(w[i], CultureInfo.InvariantCulture);
        if (w.Length == 0 || w[0].StartsWith("#"))
            return;
        switch (w[0])
        {
            case "wait": Run(num(1)); break;
            // The name is the rest of the line, so names with spaces, such as Main Camera, work.
            case "tap": Tap(line.Substring(4).Trim()); break;
            case "key": Key(w[1]); break;
            case "tilt": Input.acceleration = new Vector3(num(1), num(2), num(3)); break;
            case "axis": Input.axes[w[1]] = num(2); break;
            case "show": output.WriteLine($"{Time.time:F2} {Show(line.Substring(5).Trim())}"); break;
            default: throw new ArgumentException("unknown command " + w[0]);
        }
    }
}
