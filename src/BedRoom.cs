/*
 * Runs the bedtime mini-game as a chain of steps: instruction, lullaby, teddy, blanket, book, then
 * lamp. SetAction stores each step in CurrentAction and KeepThisValue, moves the progress bar and
 * starts the step. Taps, swipes and drops move the game forward through OnClick, OnSwiped and
 * TouchedWithThis. ProssesIsRunning holds some input off during the timed waits, and gameEnded
 * stops taps once the lamp is used. Reading a book loads another scene, and when that scene
 * returns, OnStart resumes at LightOff from the saved state and song index.
 */
using UnityEngine;

public class BedRoom : InputHandler {
	
	public tk2dSprite Cap,Dress;
	tk2dSpriteAnimator Baby;
	public GameObject SongPopUp,BookPopUp;
	/// <summary>
	/// OnStart reads these by fixed index: 0 mobile, 1 Pori animator, 2 bear, 3 blanket, 4 dark
	/// overlay, 5 song toggle group, 6 bear target, 7 book selector, 8 bear glow, 9 lamp glow. At
	/// least ten entries are needed.
	/// </summary>
	public GameObject[] ThingsToControl;
	/// <summary>
	/// Lullaby clips, indexed directly by the song toggle group's selected index.
	/// </summary>
	public AudioClip[] audioClip;
	public GameObject BigPointer;
	public GameObject VoiceHelper;
	
	BigPointBehaviour pointerScript;
	ActionList CurrentAction;
	
	enum ActionList
	{
		Start = 0,
		PlayLollaby = 1,
		GetTeddy = 2,
		PutBlanket = 3,
		ReadBook = 4,
		LightOff = 5,
	}
	
	tk2dUIToggleButton TappedBtn;
	/// <summary>
	/// True during a timed step; while it is set, Mobile, Lamp and the bear-glow hide ignore taps
	/// and blanket swipes are ignored.
	/// </summary>
	bool ProssesIsRunning;
	
	//For Interaction////
	tk2dSpriteAnimator Mobile, Blanket;
	Animator Pori;
	GameObject Bear, BearTarget;
	GameObject Dark;
	tk2dUIToggleButtonGroup SongList;
	AudioSource fxPlayer;
	tk2dSpriteAnimator BookSelector, BearGlow, LampGlow;
	
	bool gameEnded;
	
	public GameObject CurrBarObj;
	BarBehaviour CurrBar;
	BedVoices voiceScript;
	
	
	public GameObject PopupHome;
	
	public GameObject BabyBoy;
	public GameObject BabyGirl;
	
	#region TrackingPage
	public GoogleAnalyticsV3 googleAnalytics;
	
 
	
	void ShowHome()
	{
		PopupHome.gameObject.SetActive(true);
	}
	
	void RetryMiniGame()
	{
		// Clearing the flag makes the reload start from the first step instead of resuming.
		KeepThisValue._BedRoomStarted=false;
		Application.LoadLevel(Application.loadedLevel);
		
	}
	#endregion
	public override void OnStart()
	{
		googleAnalytics.StartSession();
		googleAnalytics.LogScreen("Bed Room");
		
		SongPopUp.SetActive(false);
		BookPopUp.SetActive(false);
		PopupHome.gameObject.SetActive(false);

		if(BabyChooser.BabyIsMale)
		{
			BabyBoy.SetActive(true);
			BabyGirl.SetActive(false);
			Baby=BabyBoy.GetComponent<tk2dSpriteAnimator>();
			
		}
		else
		{
			BabyGirl.SetActive(true);
			BabyBoy.SetActive(false);
			Baby=BabyGirl.GetComponent<tk2dSpriteAnimator>();
		}
		gameEnded=false;
		fxPlayer = GetComponent<AudioSource>();
		CurrBar=CurrBarObj.GetComponent<BarBehaviour>();
		pointerScript=BigPointer.GetComponent<BigPointBehaviour>();
		voiceScript=VoiceHelper.GetComponent<BedVoices>();
		
		Mobile=ThingsToControl[0].GetComponent<tk2dSpriteAnimator>();
		Blanket=ThingsToControl[3].GetComponent<tk2dSpriteAnimator>();
		Pori=ThingsToControl[1].GetComponent<Animator>();
		Bear=ThingsToControl[2];
		BearTarget=ThingsToControl[6];
		Dark=ThingsToControl[4];
		SongList=ThingsToControl[5].GetComponent<tk2dUIToggleButtonGroup>();
		BookSelector=ThingsToControl[7].GetComponent<tk2dSpriteAnimator>();
		BearGlow=ThingsToControl[8].GetComponent<tk2dSpriteAnimator>();
		LampGlow=ThingsToControl[9].GetComponent<tk2dSpriteAnimator>();
		LampGlow.gameObject.SetActive(false);	
		BearGlow.gameObject.SetActive(false);	
		Dark.SetActive(false);
		if(BabyChooser.BabyIsMale)
		{
			Baby.Play("BabyHSleep");
		}
		else
		{
			Baby.Play("GBabyHSleep");
		}

		
		// Resumes only when coming back from a book, because OpenBook saved LightOff as the state;
		// the lamp step and the song chosen earlier start again. Any other saved state restarts
		// from Start.
		if (KeepThisValue._BedRoomStarted) {
			
			if(KeepThisValue._CurrentStatBed==ActionList.LightOff.ToString())
			{
				SetAction(ActionList.LightOff);
				if (fxPlayer != null && audioClip.Length>0) {
					fxPlayer.clip = audioClip[KeepThisValue.SelectedIndex];
					fxPlayer.Play();
				}
			}
			else
			{
				SetAction(ActionList.Start);
			}
		}else{
		
			SetAction(ActionList.Start);
		}
		// Set after the step is chosen, so a later reload of this scene counts as a return.
		KeepThisValue._BedRoomStarted=true;
		Cap.SetSprite(KeepThisValue.CapImg);
		Dress.SetSprite(KeepThisValue.DressImg);
	}
	
	void ExitPop()
	{
		SongPopUp.SetActive(false);
		BookPopUp.SetActive(false);
	}
	
	public override void OnClick(GameObject item)
	{
		if(item==null || gameEnded)return;
		
		switch(item.name)
		{
		case "Bear":
			// The glow is hidden only in the teddy step; the bear can be picked up in any step,
			// but only a drop reported during GetTeddy places it.
			if(CurrentAction==ActionList.GetTeddy && !ProssesIsRunning )
			{
				BearGlow.gameObject.SetActive(false);
			}
			MoveSelectedItem(item.name, item);
			break;
		case "BtnJigsaw":
			AutoFade.LoadLevel("JoinDots",0.75f,0.75f, Color.black);
			break;
		case "Lamp":
			ToggleBtn btn;
			if(CurrentAction==ActionList.LightOff && !ProssesIsRunning )
			{
				btn=item.GetComponent<ToggleBtn>();
				ManageLamp(btn);
				
			}
			break;
		case "Drawer":
			btn=item.GetComponent<ToggleBtn>();
			btn.IsOn=!btn.IsOn;
			break;
		case "DrawerMain":
			btn=item.GetComponent<ToggleBtn>();
			btn.IsOn=!btn.IsOn;
			// When the toggle turns off, Pori plays FlyTo Bed.
			if(!btn.IsOn)
			{
				Pori.Play("FlyTo Bed");
			}
			break;
		case "Mobile":
			// The first tap in Start, once the instruction delay is over, begins the lullaby step;
			// any other tap reopens the song picker so the song can be changed.
			if(CurrentAction==ActionList.Start && !ProssesIsRunning)
			{
				Mobile.StopAndResetFrame();
				SetAction(ActionList.PlayLollaby);
			}
			else
			{
				ShowPopMusic();
			}
			
			break;
		case "BabyParts":
			break;
		case "BookSelector":
			BookSelector.StopAndResetFrame();
			BookPopUp.SetActive(true);
			// Opening the picker before the ReadBook step clears the started flag, so after
			// reading, the scene begins again from Start instead of LightOff.
			if(CurrentAction!=ActionList.ReadBook)KeepThisValue._BedRoomStarted=false;
			break;
		case "Book1":
			BookPopUp.SetActive(false);
			OpenBook(item.name);
			break;
		case "Book2":
			BookPopUp.SetActive(false);
			OpenBook(item.name);
			break;
		case "Book3":
			BookPopUp.SetActive(false);
			OpenBook(item.name);
			break;
		
		
		}
		
	}
	
	void SetAction(ActionList i)
	{
		CurrentAction =i;
		
		// Saved as text so that OnStart in a reloaded scene can compare it with
		// ActionList.LightOff.ToString().
		KeepThisValue._CurrentStatBed=CurrentAction.ToString();
		switch(CurrentAction)
		{
		case ActionList.Start:
			CurrBar.SetBarValue(1,true);
			TellInstruction();
			break;
		case ActionList.PlayLollaby:
			ShowPopMusic();
			break;
		case ActionList.GetTeddy:
			CurrBar.SetBarValue(0.8f,false);
			GetTeddy();//blink bear
			break;
		case ActionList.PutBlanket:
			CurrBar.SetBarValue(0.6f,false);
			PutBlanket();
			break;
		case ActionList.ReadBook:
			CurrBar.SetBarValue(0.4f,false);
			PickAbook();
			break;
		case ActionList.LightOff:
			// The bar drops 0.2 per step: 1, 0.8, 0.6, 0.4, then 0.2 here, and 0 in ShowEndPop.
			CurrBar.SetBarValue(0.4f,true);
			CurrBar.SetBarValue(0.2f,false);
			TellToOffLamp();
			break;
		default:
			print("This Needs To be Done > "+ i);
			break;
		}
	}
	
	public void TouchedWithThis(string[] TouchInfo)
	{
		if(CurrentAction==ActionList.GetTeddy)
		{
			// The step completes only when TouchInfo holds BearHolder first and Bear second.
			if(TouchInfo[0]==("BearHolder") && TouchInfo[1]==("Bear"))
			{
				PlaceBear();
			}
		}
	}
	
	#region PreperingTheBabyForBed
		void TellInstruction()
		{
			ProssesIsRunning = true;
			
			voiceScript.SpeakMessage(BedVoiceType.Start,1);
			// Mobile taps stay blocked for two seconds, until GlowTheMobile clears the flag and
			// starts the mobile animation.
			Invoke("GlowTheMobile",2);
		}
		
		void GlowTheMobile()
		{
			ProssesIsRunning = false;
			Mobile.Play();
		}
	#endregion
	
	void MoveSelectedItem(string ItemName, GameObject btn)
	{
		// itemHolding and OldPosition are InputHandler fields that MoveItemHold uses for the drag.
		itemHolding=btn;
		OldPosition = btn.transform.position;
		MoveItemHold();
	}
	
	#region ChangeYourMusicBad
		void ShowPopMusic()
		{
			SongPopUp.SetActive(true);
		}
		
		void PlayTheLola()
		{
			SongPopUp.SetActive(false);
			ChangeSong();
			// Picking a song moves the game forward only in the lullaby step; later picks just
			// change the music.
			if(CurrentAction==ActionList.PlayLollaby)
			{
				SetAction(ActionList.GetTeddy);
			}
		}
		
		void ChangeSong()
		{
			if(fxPlayer==null) return;
			
			// Stored so that a reload at LightOff resumes the same song.
			KeepThisValue.SelectedIndex=SongList.SelectedIndex;
			
			if(audioClip.Length>0)
			{
				fxPlayer.clip=audioClip[ SongList.SelectedIndex];
				fxPlayer.Play();
			}else{
				print("Need Song > "+SongList.SelectedIndex);
			}
		}
	#endregion
	#region GetTheTeddyBad
	void GetTeddy()
	{
		ProssesIsRunning = false;
		
		voiceScript.SpeakMessage(BedVoiceType.Teddy,0);
		
		// The pointer and bear glow mark what to drag; PlaceBear turns both off.
		pointerScript.PointAnimation(PointTo.Bear,0);
		
		BearGlow.gameObject.SetActive(true);
		BearGlow.Play();
	}
	void PlaceBear()
	{
		TouchEnded();
		pointerScript.PointAnimation(PointTo.Nothing,0);
		BearGlow.Stop();
		BearGlow.gameObject.SetActive(false);
		Bear.transform.position=BearTarget.transform.position;
		SetAction(ActionList.PutBlanket);
	}
	#endregion
	#region PutBlankets
	void PutBlanket()
	{
		
		ProssesIsRunning = true;
		
		voiceScript.SpeakMessage(BedVoiceType.TuckIn,0);
		
		pointerScript.PointAnimation(PointTo.Blanket,2f);
		// Swipes are ignored for two seconds while the tuck-in line plays and the pointer shows
		// the blanket.
		Invoke("BlanketPlace",2);
	}
	
	void BlanketPlace()
	{
			ProssesIsRunning = false;
	}
	#endregion
	
	void PutBlanketOnBaby()
	{
		ProssesIsRunning = true;
		// The game moves on only when the blanket clip finishes; StartBreath then loops the
		// breathing clip and moves to ReadBook.
		Blanket.AnimationCompleted=StartBreath;
		Blanket.Play("Blanket");
		pointerScript.PointAnimation(PointTo.Nothing,0);
	
	}
	
	void StartBreath(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		Blanket.Play("BlenketUpnDown");
		SetAction(ActionList.ReadBook);
	}
	
public override void OnSwiped(GameObject item)
	{
		if(item==null || ProssesIsRunning)return;
		// Only a swipe on the blanket during the PutBlanket step counts.
		if(item.name=="Blanket" && CurrentAction==ActionList.PutBlanket)
		{
			PutBlanketOnBaby();
		}
	}
	
	#region ReadBooksStory
	void PickAbook()
	{
		voiceScript.SpeakMessage(BedVoiceType.Book,0);
		ProssesIsRunning = true;
		Invoke("GlowTheBooks",2);
	}
	
	void GlowTheBooks()
	{
		ProssesIsRunning=false;
		BookSelector.Play();
		
	}
	
	void OpenBook(string bookName)
	{
		// Saved before loading so that the return from the Books scene resumes at the lamp step.
		KeepThisValue._CurrentStatBed=ActionList.LightOff.ToString();
		KeepThisValue.BookName=bookName;
		AutoFade.LoadLevel("Books", 0.75f, 0.75f, Color.black);
	}
	#endregion
	#region LightOffAndSleeping
	void TellToOffLamp()
	{
		// Repeats the results of the teddy and blanket steps, because on a resumed visit those
		// steps were not played in this load.
		Bear.transform.position=BearTarget.transform.position;
		Blanket.Play("BlenketUpnDown");
		LampGlow.gameObject.SetActive(true);
		LampGlow.Play();
		voiceScript.SpeakMessage(BedVoiceType.Lamp,0);
		if(BabyChooser.BabyIsMale)
		{
			Baby.Play("BabyFSleep");	
		}
		else
		{
			Baby.Play("GBabyFSleep");	
		}
	}
	
	void ManageLamp(ToggleBtn btn)
	{
		ProssesIsRunning = true;
		btn.IsOn=!btn.IsOn;
		LampGlow.Stop();
		LampGlow.gameObject.SetActive(false);
		// The dark overlay shows when the lamp toggle turns off.
		Dark.SetActive(!btn.IsOn);
		//start making baby sleepyhead
		PutToSleep();
		// Taps stop working after the lamp, and ShowEndPop ends the scene four seconds later.
		gameEnded=true;
	}
	
	void PutToSleep()
	{
		Invoke("ShowEndPop",4);
	}
	
	void ShowEndPop()
	{
		CurrBar.SetBarValue(0,true);
		// Cleared so the next visit starts from the beginning.
		KeepThisValue._BedRoomStarted = false;
		AutoFade.LoadLevel(BabyChooser.GameHome+"_EndAnim", 0.75f, 0.75f, Color.black);
	}
	#endregion
	
}
