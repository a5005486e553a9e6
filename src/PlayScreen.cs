/*
 * Runs a play-room round in which the baby wishes for a randomly picked item tagged "Items", and
 * the player has to click that item. Start chooses the boy or girl baby and gathers its components
 * and the items. On a first visit it plays a timed voice-and-pointer intro; on a return it
 * restores the bar and wish count kept in KeepThisValue and starts a new wish at once. Clicks
 * reach CheckIfBabyWant through ButtonDown or ToyBtnDown. A correct pick schedules BoomObj, then
 * ReadyGame for the next wish, or EndGame after the fifth.
 */
using UnityEngine;
using System.Collections.Generic;
public class PlayScreen : MonoBehaviour {
	public GameObject CurrBarObj;
	CloudeController CloudeScript;
	BarBehaviour CurrBar;
	public GameObject Cloud;
	
	public GameObject BabyBoy;
	public GameObject BabyGirl;
	
	public GameObject VoiceHelper;
	public GameObject BigPointer;
	public GameObject[] MiniGameList;
	
	public GameObject ClickDisable;
	
	PlayVoices voiceScript;
	SPBabyBehaviour babyScript;
	BigPointBehaviour pointerScript;
	
	/// <summary>
	/// Filled once in Start; each wish removes its pick, so an item is wished for at most once per
	/// scene load.
	/// </summary>
	List<GameObject> ItemCanUse = new List<GameObject>();
	string IWantIt;
	GameObject WantedObj;
	/// <summary>
	/// One-based number of the current wish; it is restored from KeepThisValue on return, and
	/// passing maxWantIndex ends the game.
	/// </summary>
	int currWantIndex = 1;
	int maxWantIndex = 5;
	public ParticleSystem effect;
	
	public GameObject PopupEnd;
	public GameObject PopupHome;
	
	public GoogleAnalyticsV3 googleAnalytics;
	/// <summary>
	/// Set on a correct pick so further clicks are ignored until ReadyGame clears it.
	/// </summary>
	bool babyGotItem=false;

	public GameObject DadaObj;
	private void ShowHome(){
		PopupHome.gameObject.SetActive(true);
	}
	void Start () {				
		googleAnalytics.StartSession();
		googleAnalytics.LogScreen("Play Room");
		PopupEnd.gameObject.SetActive(false);
		PopupHome.gameObject.SetActive(false);
		
		if(BabyChooser.BabyIsMale){
			BabyBoy.SetActive(true);
			babyScript = BabyBoy.GetComponent<SPBabyBehaviour>();
			BabyGirl.SetActive(false);
		}else{
			BabyGirl.SetActive(true);
			babyScript = BabyGirl.GetComponent<SPBabyBehaviour>();
			BabyBoy.SetActive(false);
		}
		
		voiceScript =  VoiceHelper.GetComponent<PlayVoices>();
		pointerScript =  BigPointer.GetComponent<BigPointBehaviour>();
		
		CloudeScript = Cloud.GetComponent<CloudeController>();
		CurrBar = CurrBarObj.GetComponent<BarBehaviour>();
		
		GameObject[] tempAry = GameObject.FindGameObjectsWithTag("Items");
        foreach ( GameObject go in tempAry ) {            
            ItemCanUse.Add(go);
        }
		
		CloudeScript.Hide();
		
		ClickDisable.SetActive(false);
		
		// KeepThisValue keeps this flag across scene loads, so the intro plays only until EndGame
		// or RetryMiniGame clears it.
		if (!KeepThisValue._PlayRoomStarted) {
			KeepThisValue._PlayRoomStarted = true;
			CurrBar.SetBarValue(1f, true);
			StartIntroInstruction();
		}else{
			CurrBar.SetBarValue(KeepThisValue._CurrentStatPlay, true);	
			currWantIndex = KeepThisValue._CurrWantIndex;
			ThinkOfaToy();
		}		
	}
	
	void StartIntroInstruction(){
		ClickDisable.SetActive(true);
		
		voiceScript.SpeakMessage(PlayVoiceType.Start, 1f);		
		voiceScript.SpeakMessage(PlayVoiceType.PointToys, 3f);		
		pointerScript.PointAnimation(PointTo.Toy,3f);		
		// PointingToToy runs 3 s from here and schedules ReadyGame 8 s later, so ClickDisable
		// stays active for about 11 s.
		Invoke("PointingToToy",3f);
	}
	
	void PointingToToy(){		
		voiceScript.SpeakMessage(PlayVoiceType.PointMiniGames, 4f);		
		pointerScript.PointAnimation(PointTo.Mini,4f);
		
		voiceScript.SpeakMessage(PlayVoiceType.Ready, 6f);
		Invoke("ReadyGame",8f);
	}
	
	void ReadyGame () {		
		
		ClickDisable.SetActive(false);
		ThinkOfaToy();
		babyGotItem = false;
	}
	
	void ThinkOfaToy(){
		// The int overload of Random.Range excludes its upper bound, so the index falls in
		// 0..Count-1.
		int newIndex = Random.Range(0,ItemCanUse.Count);
		WantedObj = ItemCanUse[newIndex];
		IWantIt = WantedObj.name;
		CloudeScript.Show(IWantIt);
		ItemCanUse.RemoveAt(newIndex);
	}
	
	void CheckIfBabyWant(string clicked){
		if(babyGotItem){
			return;
		}
		
		if(clicked == IWantIt){
			babyGotItem = true;
			babyScript.GotClicked(Emotion.Happy, true);
			// The bar falls by 0.2 per wish: the first success sets 0.8 and the fifth sets 0.0,
			// after which the index becomes 6 and passes maxWantIndex.
			CurrBar.SetBarValue(1-(0.2f*currWantIndex), false);
			CloudeScript.Hide();
			ClickDisable.SetActive(true);
			currWantIndex +=1;
			// BoomObj and EndGame both fire 1.5 s later; otherwise the next wish comes at 3 s,
			// after the item has vanished.
			Invoke("BoomObj",1.5f);
			if(currWantIndex > maxWantIndex){
				//already maxValue
				Invoke("EndGame",1.5f);
			}else{
				Invoke("ReadyGame",3f);
			}
		}else{
			// A wrong pick always makes the baby cry and re-enables clicks, and the wish stays the
			// same.
			babyScript.GotClicked(Emotion.Cry, true);
			ClickDisable.SetActive(false);
		}
	}
	
	void BoomObj(){
		// Only x and y are copied; the Vector2 converts with z = 0.
		effect.transform.position = new Vector2(WantedObj.transform.position.x,WantedObj.transform.position.y);
		WantedObj.SetActive(false);
		effect.Play();
		effect.GetComponent<AudioSource>().Play();
	}
	
	void EndGame(){
		DadaObj.GetComponent<AudioSource>().Play();
		KeepThisValue._PlayRoomStarted = false;
		PopupEnd.gameObject.SetActive(true);
	}
	
	void RetryMiniGame(){
		KeepThisValue._PlayRoomStarted = false;
		Application.LoadLevel(Application.loadedLevel);
	}	
	
	void ExitNextRoom(){		
		AutoFade.LoadLevel( BabyChooser.GameHome+"_DiningRoom", 0.75f, 0.75f, Color.black );
	}
	void ToyBtnDown(tk2dUIItem btn){
		string clicked = btn.gameObject.name;
		CheckIfBabyWant(clicked);
	}
	void ButtonDown( tk2dUIItem btn )
	{
		// Progress is saved before the switch on every button, so leaving for a mini-game and
		// coming back resumes at the same bar value and wish.
		KeepThisValue._CurrentStatPlay = CurrBar.TargetVal;
		KeepThisValue._CurrWantIndex = currWantIndex;
		switch ( btn.name )
        {
		case "BtnJoinDot":
			AutoFade.LoadLevel( "Fishing", 0.75f, 0.75f, Color.black );
			break;
		case "BtnJigsaw":
			AutoFade.LoadLevel( "JigsawPuzzle", 0.75f, 0.75f, Color.black );
			break;
		case "BtnShapeMatch":
			AutoFade.LoadLevel( "ShapeMatch", 0.75f, 0.75f, Color.black );
			break;
		// Animal buttons are routed by their own name, which must match the wished item's
		// GameObject name.
		case "Cat":
		case "Ponny":
		case "Pig":
		case "Duck":
		case "Cow":
		case "Dog":
			CheckIfBabyWant(btn.name);
			break;
		case "Body":
			// MustDo false lets the baby ignore the pat 60% of the time.
			babyScript.GotClicked(Emotion.Happy, false);
			break;
		case "Head":
			babyScript.GotClicked(Emotion.Sleeping, true);
			break;
		default:
				Debug.LogError(btn.name +" not assaigned yet");
            break;
        }
	}
}
