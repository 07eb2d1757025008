using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene of the example as a fresh program would, and keeps what it printed.</summary>
static class Play
{
    public static readonly List<string> Lines = new List<string>();
    public static string Prefs;
    static List<(FieldInfo, object)> statics;

    /// <summary>A new program run: the scripts' statics back to their initial values.</summary>
    public static void Load(string scene, string prefs = null, Action device = null)
    {
        Screen.width = 960;
        Screen.height = 640;
        iPhoneSettings.generation = iPhoneGeneration.iPhone4;
        device?.Invoke();
        statics = statics ?? typeof(MainMenu).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral).Select(f => (f, f.GetValue(null))).ToList();
        foreach (var (field, value) in statics)
            field.SetValue(null, value);
        Prefs = prefs ?? Path.GetTempFileName();
        if (prefs == null)
            File.Delete(Prefs);
        Host.Load(scene, Prefs);
        Lines.Clear();
        Engine.Output += line => Lines.Add($"{Time.time:F2} {line}");
    }

    /// <summary>A settings file holding the given key=value lines, as a saved earlier run left it.</summary>
    public static string Saved(string prefs)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, prefs ?? "");
        return file;
    }

    public static bool Saw(string text) { return Lines.Any(l => l.Contains(text)); }

    public static int Count(string line) { return Lines.Count(l => l.EndsWith(" " + line)); }

    /// <summary>A scene object by name, prefabs and inactive ones included.</summary>
    public static GameObject Built(string name) { return Host.Built.First(o => o.name == name); }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    /// <summary>Runs until the condition holds, failing after the given seconds.</summary>
    public static void Until(Func<bool> condition, float seconds = 20)
    {
        for (float t = 0; !condition(); t += Host.Step)
        {
            Assert.True(t < seconds, "condition not reached");
            Engine.Frame(Host.Step);
        }
    }
}
