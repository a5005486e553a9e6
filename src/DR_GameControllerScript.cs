/*
 * Runs the dressing-room scene. It logs the screen to analytics, picks the baby body sprite from
 * BabyChooser and keeps exactly one of the onesie, sock and cap menus active. Item scripts report
 * their steps through updateProgressBar. Once progress reaches 1, a chain of Invoke calls plays
 * the particles and sound after 1.5 seconds, then shows the end popup with the congratulations
 * voice 3 seconds later. Retry reloads the current level, and exit fades to the chosen home's
 * bedroom.
 */
using UnityEngine;

public class DR_GameControllerScript : MonoBehaviour {

	private BarBehaviour CurrBar;
	public GameObject CurrBarObj;
	private float progessValue;

	DR_wdOnesieScript wdOnsieScript;
	public tk2dSprite wdOnesie;

	private HandTutScript handTutScript;
	public tk2dSprite handTutObj;

	private DR_SoundScript soundScript;
	public tk2dSprite soundObj;

	public tk2dSprite baby;

	private bool isOnesieMenuActive;
	public tk2dSprite onesieMenu;
	
	private bool isSocksMenuActive;
	public tk2dSprite sockMenu;
	
	private bool isCapMenuActive;
	public tk2dSprite capMenu;
	
	public ParticleSystem particle;
	
	public GameObject popEnd;
	public GameObject PopHomeWCB;
	
	public GoogleAnalyticsV3 googleAnalytics;
	
	void Start () {
		//Analytics
		googleAnalytics.StartSession ();
		googleAnalytics.LogScreen("Dressing Room");
		
		if(BabyChooser.BabyIsMale)
		{
			baby.SetSprite("baby-body");
		}
		else
		{
			baby.SetSprite("girl_baby-body");
		}
		
		isOnesieMenuActive = true;
		isSocksMenuActive = false;
		isCapMenuActive = false;
			
		CurrBar = CurrBarObj.GetComponent<BarBehaviour> ();
		// An increment of 0 leaves progress at 0 and sets the bar to 1 - 0, full, before any item
		// is placed.
		updateProgressBar (0.0f);

		handTutScript = handTutObj.GetComponent<HandTutScript> ();
		soundScript = soundObj.GetComponent<DR_SoundScript> ();
		
		// Both popups stay hidden until they are explicitly shown.
		popEnd.gameObject.SetActive (false);
		PopHomeWCB.gameObject.SetActive (false);
		// Starts the hand tutorial 3.5 seconds after the scene loads.
		Invoke ("MoveHandTut", 3.5f);
	}
	void ShowHome()
	{
		PopHomeWCB.gameObject.SetActive (true);
	}
	
	void MakePopUpAppeared()
	{
		popEnd.gameObject.SetActive (true);
		soundScript.playCongratsVox ();
	}
	
	void Update () {
		
	}
	
	/// <summary>
	/// Adds increment to progress; the bar shows what is left.
	/// </summary>
	public void updateProgressBar(float increment)
	{
		// Once progress has reached 1 the end is scheduled, so later calls stop here.
		if (progessValue >= 1.0f) return;
		// Example: five calls of 0.2 give 0.2, 0.4, 0.6, 0.8 and then 1.0. The fifth clamps,
		// schedules the end and sets the bar to 0.
		progessValue = progessValue + increment;
		
		// Clamps at 1 and schedules the end.
		if (progessValue >= 1.0f) {
			progessValue = 1.0f;
			Debug.Log ("Game Over");
			Invoke("CallGameOverAnim", 1.5f);
		}
		
		float val = 1.0f - progessValue;
		// Example: progress 0.6 sets the bar to 0.4.
		CurrBar.SetBarValue(val, false);
	}
	
	public void makeOnesieItemsActive()
	{
		// The three flags mirror which menu object is active, and each of these methods leaves
		// exactly one of them true.
		isOnesieMenuActive = true;
		isSocksMenuActive = false;
		isCapMenuActive = false;

		onesieMenu.gameObject.SetActive(true);
		sockMenu.gameObject.SetActive(false);
		capMenu.gameObject.SetActive(false);
	}
	
	public void makeSockItemsActive()
	{
		isOnesieMenuActive = false;
		isSocksMenuActive = true;
		isCapMenuActive = false;

		onesieMenu.gameObject.SetActive(false);
		sockMenu.gameObject.SetActive(true);
		capMenu.gameObject.SetActive(false);
	}
	
	public void makeCapItemsActive()
	{
		isOnesieMenuActive = false;
		isSocksMenuActive = false;
		isCapMenuActive = true;

		onesieMenu.gameObject.SetActive(isOnesieMenuActive);
		sockMenu.gameObject.SetActive(isSocksMenuActive);
		capMenu.gameObject.SetActive(isCapMenuActive);
	}
	
	void MoveHandTut()
	{
		handTutScript.playHandTut (new Vector3 (3.1f, -3.0f, 3.8f), new Vector3 (0.0f, -1.0f, 3.8f));
	}
	
	void CallGameOverAnim()
	{
		Debug.Log ("Game over anim");
		// Records in KeepThisValue that the dressing game was played, before the celebration
		// starts.
		KeepThisValue.Played_Dress = true;
		particle.Play ();
		soundScript.playDaDaSfx ();
		Invoke ("MakePopUpAppeared", 3.0f);
	}
	
	void RetryMiniGame()
	{
		Application.LoadLevel (Application.loadedLevel);
	}
	
	void ExitMiniGame()
	{
		// The scene name is BabyChooser.GameHome followed by "_BedRoom", loaded through AutoFade
		// with two 0.75-second timings and black.
		AutoFade.LoadLevel(BabyChooser.GameHome + "_BedRoom", 0.75f, 0.75f, Color.black);
	}
}
