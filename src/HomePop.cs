/*
 * Handles the home popup's buttons. LoadGame takes the part of the sending button's name after its
 * first underscore, and HandleIt maps it to a room. It sets the shared KeepThisValue flags and
 * loads the scene named BabyChooser.GameHome plus a room suffix through AutoFade. CloseIt hides
 * the popup.
 */
using UnityEngine;

public class HomePop : MonoBehaviour
{
    void LoadGame(tk2dUIItem sentFromChild)
    {
        // For example, a button named btn_bath yields bath; a name without an underscore has no
        // element at index 1, and the indexing throws.
        HandleIt(sentFromChild.name.Split('_')[1]);
    }

    void HandleIt(string BtnName)
    {
        switch (BtnName)
        {           
        // Play and sleep reset only their room's started flag and leave WhichRoom as it was, while
        // food, bath and dress set WhichRoom.
        case "play":
            KeepThisValue._PlayRoomStarted=false;
                 AutoFade.LoadLevel(BabyChooser.GameHome+"_PlayMode", 0.75f, 0.75f, Color.black);
            break;
        case "food":
            KeepThisValue.WhichRoom="Eat";
              AutoFade.LoadLevel(BabyChooser.GameHome+"_DiningRoom", 0.75f, 0.75f, Color.black);
            break;
        case "bath":
            KeepThisValue.WhichRoom="Bath";
                KeepThisValue._BathRoomStarted = false;
                AutoFade.LoadLevel(BabyChooser.GameHome+"_BathRoom", 0.75f, 0.75f, Color.black);
            break;
        case "dress":
            KeepThisValue.WhichRoom="Dress";
                AutoFade.LoadLevel(BabyChooser.GameHome+"_DressingRoom", 0.75f, 0.75f, Color.black);
            break;
        case "sleep":
            KeepThisValue._BedRoomStarted = false;
                AutoFade.LoadLevel(BabyChooser.GameHome+"_BedRoom", 0.75f, 0.75f, Color.black);
            break;
        default:
            // Any other suffix loads nothing and only logs an error.
            Debug.LogError ("Error in home Btn                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                    ");
            break;
        }
    }
    void CloseIt()
    {
        gameObject.SetActive(false);
    }
}
