/*
 * Button handler that records the chosen baby's sex and home from the pressed item's name, then
 * fades to that home's play mode scene.
 */
using UnityEngine;

public class BabyChooser : MonoBehaviour {

	tk2dSprite btnImage;
    
	public static bool BabyIsMale;
	public static string GameHome = "City";

	void Start () {
		
	}

	void LoadGame (tk2dUIItem sentFromChild) {
		string[] words = null;
		string holder = sentFromChild.name;

		if(holder == "BtnBack") { // Back Button
			AutoFade.LoadLevel((GameHome + "_PlayMode"), 0.75f, 0.75f, Color.black);
		} else {
			char[] splitChar = {'_'};
			// A name such as "Btn_Boy_City" splits into three parts. The second part sets
			// BabyIsMale and the third becomes GameHome.
			words = holder.Split (splitChar);

			BabyIsMale =  (words[1]=="Boy") ? true : false;
			GameHome = words[2];
			AutoFade.LoadLevel((GameHome + "_PlayMode"), 0.75f, 0.75f, Color.black);
		}
	}
	void RetryMiniGame() {
		Application.LoadLevel(Application.loadedLevel);
	}
}
