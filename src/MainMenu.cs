/*
 * Runs the main menu. Awake finds the object tagged AdManager and its AdManager component before
 * Start hides the no-internet popup and opens an analytics session for the home screen. LoadGame
 * resets the play and bath room flags and loads CharMenu. LoadMoreGame shows the popup when
 * InternetChecker.NoNet is set and otherwise asks the ad manager for more apps.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{

    public GoogleAnalyticsV3 googleAnalytics;
    public GameObject PopNet;
    GameObject AdMan;
    AdManager AdManScript;
    void Awake()
    {
        if (AdMan == null)
        {
            AdMan = GameObject.FindWithTag("AdManager");
        }
        AdManScript = AdMan.GetComponent<AdManager>();
    }
    void Start()
    {
        PopNet.gameObject.SetActive(false);
        googleAnalytics.StartSession();
        googleAnalytics.LogScreen("Home Page");
    }

    void CloseMe()
    {
        PopNet.gameObject.SetActive(false);
    }

    void LoadGame()
    {
        KeepThisValue._PlayRoomStarted = false;
        KeepThisValue._BathRoomStarted = false;
        AutoFade.LoadLevel("CharMenu", .75f, .75f, Color.black);
    }

    void LoadMoreGame()
    {
        if (InternetChecker.NoNet)
        {
            PopNet.gameObject.SetActive(true);
        }
        else
        {
            Debug.Log("Call More Apps");
            AdManScript.ShowMoreApps();
        }
    }

    void Update()
    {
        // On Android the Escape key is the back button, and pressing it quits the app.
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
            return;
        }
    }
}
