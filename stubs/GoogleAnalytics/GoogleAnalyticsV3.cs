// Stand-in for the analytics plug-in's component (GoogleAnalyticsV3): it records the session and each
// screen logged and prints them; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    /// <summary>
    /// Host side: the sessions started and the screens logged.
    /// </summary>
    public int Sessions { get; private set; }
    public readonly List<string> Screens = new List<string>();

    public void StartSession()
    {
        Sessions++;
        Debug.Log("Analytics: session started");
    }

    public void LogScreen(string title)
    {
        Screens.Add(title);
        Debug.Log("Analytics: screen " + title);
    }
}
