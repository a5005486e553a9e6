// The start. The engine's first scene plays the intro movie and then loads MainMenu; this program
// does the engine's part with the stand-in in stubs/: it builds each scene in code as the scene
// holds it and runs the frame loop.
using System;
using UnityEngine;

static class Program
{
    static GoogleAnalyticsV3 analytics;
    static GameObject popNet;
    static float loadedAt;

    static void Main()
    {
        Engine.Reset();
        Engine.LevelLoaded = BuildLevel;
        AddCamera();
        new GameObject("IntroVideo").AddComponent<IntroVideoScript>();

        for (int frame = 0; frame < 500 && Application.loadedLevelName != "MainMenu"; frame++)
        {
            Engine.Frame();
        }
        Engine.Run(0.1f);

        Console.WriteLine();
        Console.WriteLine("Movie asked for: " + Debug.Lines.Find(l => l.StartsWith("Movie: ")).Substring(7));
        Console.WriteLine("Level loaded: " + Application.loadedLevelName + " at " + loadedAt.ToString("0.00") + " s");
        Console.WriteLine("Screens logged: " + (analytics == null ? "none" : string.Join(", ", analytics.Screens)));
        Console.WriteLine("No-network popup shown: " + (popNet != null && popNet.activeSelf));
    }

    static void AddCamera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
    }

    /// <summary>
    /// The main menu's scene: the menu with its no-network popup, the ad service and analytics.
    /// </summary>
    static void BuildLevel(string level)
    {
        if (level != "MainMenu")
        {
            return;
        }
        loadedAt = Time.time;
        AddCamera();
        popNet = new GameObject("PopNet");
        GameObject ads = new GameObject("AdManager");
        ads.tag = "AdManager";
        ads.AddComponent<AdManager>();
        analytics = new GameObject("GoogleAnalytics").AddComponent<GoogleAnalyticsV3>();
        MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        menu.googleAnalytics = analytics;
        menu.PopNet = popNet;
    }
}
