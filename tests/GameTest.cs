using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh player for each test, with the example's scenes and what the game prints.</summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter printed = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        Scenes.Register();
        Console.SetOut(printed);
    }

    public void Dispose() { Console.SetOut(console); }

    protected string Printed => printed.ToString();

    /// <summary>The active object of that name, else an inactive one.</summary>
    protected static GameObject Find(string name) { return Program.Find(name); }

    protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
    protected static bool Active(string name) { return Find(name).activeInHierarchy; }
    protected static bool Shown(string name) { return Find(name).activeSelf; }
    protected static float Fill(string name) { return Get<Image>(name).fillAmount; }

    protected static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Run(0.02f);
    }

    /// <summary>The gameplay scene for a level, as the menu starts it.</summary>
    protected static Gameplay_Script_Handler Play(int level, bool fromMenu = false)
    {
        if (fromMenu) Load(1);
        PlayerPrefs.SetInt("Selected_level", level);
        Load(2);
        return Gameplay_Script_Handler.gsh;
    }

    protected static void Trigger(string message, string a, string b) { Engine.Trigger("OnTrigger" + message, Find(a), Find(b)); }
}
