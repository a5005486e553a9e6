/*
 * Runs the tooth-brushing mini game on top of InputHandler. Clicking the brush makes it the held
 * item, and while it is held every child of HaveToClearThis is checked for a Died BadThing. Once
 * all are cleared, EndGame swaps the face sprite, plays the effects, records the bath as played
 * and shows the end popup four seconds later. gameEnded stops further checks after that.
 */
using UnityEngine;

public class ToothBrush : InputHandler {
	
	public GameObject Brush;
	public tk2dSprite BabyHead;
	public ParticleSystem particle;
	public Transform HaveToClearThis;

	public GameObject VoiceHelper;
	public GameObject DadaObj;
	public AudioClip AllClean;
	AudioSource fxPlayer;

	BathVoices voiceScript;

	//POP up
	public GameObject PopupEnd;
	public GameObject PopupHome;

	Vector3 BrushHolder;
	bool gameEnded;
	
	
	void ShowHome() {
		PopupHome.gameObject.SetActive (true);
	}
	void Awake() {
		// Stores the brush's start position before OnStart, so OnClick can pass it as OldPosition.
		BrushHolder = Brush.transform.position;
		fxPlayer = GetComponent <AudioSource>();
		voiceScript = VoiceHelper.GetComponent <BathVoices>();
	}
	public override void OnStart() {
		PopupHome.gameObject.SetActive(false);
		
		gameEnded = false;
		PopupEnd.gameObject.SetActive(false);

		if(BabyChooser.BabyIsMale)
			BabyHead.SetSprite ("babyface");
		else
			BabyHead.SetSprite ("baby_girl_1");

		voiceScript.SpeakMessage(BathVoiceType.Tooth, 0);
	}

	public override void OnClick(GameObject item) {
		if(item == null)
			return;

		if(item.name == "Brush") {
			itemHolding = Brush;
			OldPosition = BrushHolder;
			MoveItemHold();
		}
	}

	public override void OnTouchAndHold() {
		if(gameEnded)
			return;
	
		if(itemHolding == Brush) {
			// An empty HaveToClearThis ends the game on the first hold, and every child needs a
			// BadThing component.
			foreach(Transform item in HaveToClearThis) {
				if(!item.gameObject.GetComponent<BadThing>().Died)
					return;
			}
			TouchEnded();
			EndGame();
		}
	}
	
	void EndGame() {

		DadaObj.GetComponent<AudioSource>().Play();

		if(BabyChooser.BabyIsMale)
			BabyHead.SetSprite ("babyface2");
		else
			BabyHead.SetSprite ("baby_girl_2");
		
		particle.Play();
		gameEnded = true;
		KeepThisValue.Played_Bath = true;

		fxPlayer.clip = AllClean;
		fxPlayer.Play();
		Invoke ("ShowEndPop", 4f);
	}

	void ShowEndPop() {
		voiceScript.SpeakMessage(BathVoiceType.Done, 0);
		PopupEnd.gameObject.SetActive (true);
	}

	void RetryMiniGame() {
		// Clears the started flag before reloading the current home's bathroom scene.
		KeepThisValue._BathRoomStarted = false;
		AutoFade.LoadLevel((BabyChooser.GameHome + "_BathRoom"), 0.75f, 0.75f, Color.black);
	}
	
	void ExitMiniGame() {
		AutoFade.LoadLevel((BabyChooser.GameHome + "_DressingRoom"), 0.75f, 0.75f, Color.black);
	}
}
