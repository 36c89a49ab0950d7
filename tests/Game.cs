using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A launch of the game through the example's scenes, its commands and its output.</summary>
public sealed class Game : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    public Game(bool keepPrefs = false)
    {
        Console.SetOut(output);
        Launch(keepPrefs);
    }

    /// <summary>A fresh launch: scene 0 on a fresh process.</summary>
    public static void Launch(bool keepPrefs)
    {
        Reset(keepPrefs);
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.Frame(Commands.FrameLength);
    }

    /// <summary>A fresh process: no objects, no static state, and empty preferences unless kept.</summary>
    public static void Reset(bool keepPrefs)
    {
        Engine.Reset();
        if (!keepPrefs) PlayerPrefs.DeleteAll();
        foreach (var (field, value) in Statics) field.SetValue(null, value);
    }

    // The scripts' static fields as a new process has them, taken before any script runs.
    static readonly (FieldInfo, object)[] Statics = typeof(GameManager).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

    public string Output => output.ToString();

    public void Do(params string[] lines)
    {
        foreach (var line in lines) Commands.Run(line);
    }

    /// <summary>Picks a mode in the menu and starts it, as a player reaches the drive scene.</summary>
    public void Drive(bool city = true) =>
        Do("OnGateButtonClick " + (city ? "OnPlayCityButton" : "OnPlayOffRoadButton"), "OnGateButtonClick StartMisions", "wait 4");

    public GameObject this[string name] => Scenes.Find(name);
    public T Get<T>(string name) => Scenes.Find(name).GetComponent<T>();
    public string Text(string name) => Get<UnityEngine.UI.Text>(name).text;
    public bool Active(string name) => this[name].activeInHierarchy;

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.Empty(Engine.Errors);
    }
}
