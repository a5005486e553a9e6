/*
 * Clears the shared bedroom-started flag and fades to either the scene named from
 * BabyChooser.GameHome plus _BedRoom or to MainMenu, or shows the home popup.
 */
using UnityEngine;

public class EndAnim : MonoBehaviour {

    public GameObject PopupHome;

    void RetryMiniGame()
    {
        KeepThisValue._BedRoomStarted = false;
        AutoFade.LoadLevel(BabyChooser.GameHome + "_BedRoom", 0.75f, 0.75f, Color.black);
    }

    void ExitMiniGame()
    {
        KeepThisValue._BedRoomStarted = false;
        AutoFade.LoadLevel("MainMenu", 0.75f, 0.75f, Color.black);
    }

    void ShowHome()
    {
        PopupHome.gameObject.SetActive(true);
    }
}
