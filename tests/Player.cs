using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes as a new player would: saved PlayerPrefs given as "Key=Value", then
/// the steps of the start command. Returns what the run printed: the log, then the screen.
/// </summary>
public static class Player
{
    public const string IntoLevel = "Play Select Level1 Ok ";

    public static string Play(string steps, params string[] prefs)
    {
        PlayerPrefs.values.Clear();
        foreach (var pref in prefs) PlayerPrefs.SetInt(pref.Split('=')[0], int.Parse(pref.Split('=')[1]));
        var output = new StringWriter();
        Console.SetOut(output);
        Game.Start();
        foreach (var step in steps.Split(' ', StringSplitOptions.RemoveEmptyEntries)) Game.Step(step);
        return output + Game.Screen();
    }

    public static bool Shown(string name) => GameObject.Find(name);
    public static int Pref(string key) => PlayerPrefs.GetInt(key, -1);
    public static bool Locked(int level) => GameObject.Find("Levels Locks").transform.GetChild(level - 1).gameObject.activeSelf;
    public static int StarsLit(int level) => Find<LevelSelectionScript>().Stars[level - 1].transform.children.Count(s => s.gameObject.activeSelf);
    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
}
