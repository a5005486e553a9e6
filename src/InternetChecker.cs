using UnityEngine;

/// <summary>
/// Tells whether the device has a network.
/// </summary>
public class InternetChecker
{
    public static bool NoNet
    {
        get { return Application.internetReachability == NetworkReachability.NotReachable; }
    }
}
