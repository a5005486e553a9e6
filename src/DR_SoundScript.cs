/*
 * Plays every voice line and sound effect in the scene through one AudioSource. Each method sets
 * one clip and plays it, so a new call cuts off whatever that source was playing. The intro,
 * lotion, onesie, cap and congratulations voices pick a male or female clip from
 * BabyChooser.BabyIsMale, while the rest use a single clip. Start schedules the intro voice at 1
 * second and the lotion voice at 4 seconds.
 */
using UnityEngine;

public class DR_SoundScript : MonoBehaviour {

	private AudioSource fxPlayer;
	
	public AudioClip intro_m;
	public AudioClip intro_f;
	
	public AudioClip lotionClip_m;
	public AudioClip lotionClip_f;
	public AudioClip powderPuffClip;
	public AudioClip onesieClip_m;
	public AudioClip onesieClip_f;
	public AudioClip socksClip;
	public AudioClip capClip_m;
	public AudioClip capClip_f;
	
	public AudioClip congratsClip_m;
	public AudioClip congratsClip_f;
	
	public AudioClip tapSoundClip;
	public AudioClip squelchSoundClip;
	public AudioClip powderPuffSoundClip;
	public AudioClip wipeSoundClip;

	public AudioClip DaDaClip;
	public AudioClip RubSoundClip;

	void Start () {
		// Every play method uses fxPlayer, so this must run before any of them is called.
		fxPlayer = GetComponent<AudioSource> ();
		Invoke ("playIntroVox", 1.0f);
		// Both voices share fxPlayer, so an intro clip longer than 3 seconds is cut off when the
		// lotion voice starts.
		Invoke ("playLotionVox", 4.0f);
	}
	

	void Update () {
	}

	public void playIntroVox()
	{
		if (BabyChooser.BabyIsMale) {
			fxPlayer.clip = intro_m;
		}else {
			fxPlayer.clip = intro_f;
		}
		fxPlayer.Play ();
	}

	public void playLotionVox()
	{
		if (BabyChooser.BabyIsMale) {
			fxPlayer.clip = lotionClip_m;
		}else {
			fxPlayer.clip = lotionClip_f;
		}
		fxPlayer.Play ();
	}

	public void playPowderVox()
	{
		fxPlayer.clip = powderPuffClip;
		fxPlayer.Play ();
	}

	public void playOnesieVox()
	{
		if (BabyChooser.BabyIsMale) {
			fxPlayer.clip = onesieClip_m;
		}else {
			fxPlayer.clip = onesieClip_f;
		}
		fxPlayer.Play ();
	}

	public void playSocksVox()
	{
		fxPlayer.clip = socksClip;
		fxPlayer.Play ();
	}

	public void playCapVox()
	{
		if (BabyChooser.BabyIsMale) {
			fxPlayer.clip = capClip_m;
		}else {
			fxPlayer.clip = capClip_f;
		}
		fxPlayer.Play ();
	}

	public void playCongratsVox()
	{
		if (BabyChooser.BabyIsMale) {
			fxPlayer.clip = congratsClip_m;
		}else {
			fxPlayer.clip = congratsClip_f;
		}
		fxPlayer.Play ();
	}

	/// <summary>
	/// The tap effect shares the voice source, so tapping an item during a voice line stops that
	/// line.
	/// </summary>
	public void playTapSfx()
	{
		fxPlayer.clip = tapSoundClip;
		fxPlayer.Play ();
	}

	public void playSquelchSfx()
	{
		fxPlayer.clip = squelchSoundClip;
		fxPlayer.Play ();
	}

	public void playPowderPuffSfx()
	{
		fxPlayer.clip = powderPuffSoundClip;
		fxPlayer.Play ();
	}

	public void playWipeSfx()
	{
		fxPlayer.clip = wipeSoundClip;
		fxPlayer.Play ();
	}

	public void playDaDaSfx()
	{
		fxPlayer.clip = DaDaClip;
		fxPlayer.Play ();
	}

	public void playRubSfx()
	{
		fxPlayer.clip = RubSoundClip;
		fxPlayer.Play ();
	}
}
