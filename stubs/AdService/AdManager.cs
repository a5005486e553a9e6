// Stand-in for the ad service's component (AdManager), found by the tag AdManager: it records and
// prints each request; no ad is shown.
using System.Collections.Generic;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Host side: the requests made, in order.
    /// </summary>
    public readonly List<string> Requests = new List<string>();

    public void ShowMoreApps() { Request("MoreApps"); }

    public void ShowInterstitial() { Request("Interstitial"); }

    void Request(string ad)
    {
        Requests.Add(ad);
        Debug.Log("Ads: " + ad + " requested");
    }
}
