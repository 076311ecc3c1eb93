/*
 * The host: plays the engine's part for the scripts. It builds each scene in code, runs the frames,
 * turns its arguments into steps (a tap, game time passing, the back key, the bus touching an
 * object), then prints the screen and the saved PlayerPrefs. PlayerPrefs are kept between runs in
 * playerprefs.txt.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    const string PrefsFile = "playerprefs.txt";

    public static void Main(string[] args)
    {
        if (File.Exists(PrefsFile))
            foreach (var line in File.ReadAllLines(PrefsFile))
                PlayerPrefs.values[line.Split('=')[0]] = line.Substring(line.IndexOf('=') + 1);
        Game.Start();
        foreach (var step in args.TakeWhile(_ => !PlayerLoop.quit))
            Game.Step(step);
        Console.Write(Game.Screen());
        File.WriteAllLines(PrefsFile, PlayerPrefs.values.Select(p => p.Key + "=" + p.Value));
    }
}
