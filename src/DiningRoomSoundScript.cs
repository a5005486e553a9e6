/*
 * Plays the dining room's voice lines and sound effects through one AudioSource on the same
 * object. Each play method swaps the source's clip and calls Play, so the new clip replaces
 * whatever was playing. Tutorial voice lines pick a male or female clip from
 * BabyChooser.BabyIsMale, while the positive and negative lines pick one of three clips at random.
 * Start schedules the intro line at 1.5 seconds and the bib tutorial at 4.5 seconds.
 */
using UnityEngine;

public class DiningRoomSoundScript : MonoBehaviour {

	private AudioSource fxPlayer;
	public AudioClip intro_m,intro_f;
	public AudioClip bibTutorial_m,bibTutorial_f;
	public AudioClip burpTutorial_m,burpTutorial_f;
	public AudioClip congrats_m,congrats_f;
	public AudioClip drinkTutorial_m,drinkTutorial_f;
	public AudioClip foodTutorial_m,foodTutorial_f;
	public AudioClip rattleTutorial_m,rattleTutorial_f;
	public AudioClip wipeTutorial_m,wipeTutorial_f;
	public AudioClip utensilTutorial;
	public AudioClip negative1,negative2,negative3;
	public AudioClip aaah;
	public AudioClip babyNegative;
	public AudioClip positive1,positive2,positive3;
	public AudioClip throwingFood;
	public AudioClip burp,burpLong;
	public AudioClip eat;
	public AudioClip foodPour;
	public AudioClip drinking;
    public AudioClip openDoor;
	public AudioClip wipeSoundClip;
	public AudioClip tapSoundClip;
    public AudioClip DaDaClip;
	public AudioClip RubSoundClip;
	
	// Use this for initialization
	void Start () {
		// Every play method relies on this AudioSource, so the object must carry one.
		fxPlayer = GetComponent<AudioSource>();
		// The two delays are three seconds apart, so the bib tutorial cuts off the intro if the
		// intro clip runs longer than that. Both methods are found by name.
		Invoke("playIntroVox",1.5f);
		Invoke("playBibVox",4.5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void playIntroVox(){
		// BabyIsMale is read each time the method plays, not cached, so a change made before the
		// call takes effect.
		if(BabyChooser.BabyIsMale){
			fxPlayer.clip = intro_m;
		}else{
			fxPlayer.clip = intro_f;
		}
		fxPlayer.Play();
	}

	public void playBibVox(){
		if(BabyChooser.BabyIsMale){
			fxPlayer.clip = bibTutorial_m;
		}else{
			fxPlayer.clip = bibTutorial_f;
		}
		fxPlayer.Play();
	}

	public void playBurpVox(){
		if(BabyChooser.BabyIsMale){
			fxPlayer.clip = burpTutorial_m;
		}else{
			fxPlayer.clip = burpTutorial_f;
		}
		fxPlayer.Play();
	}

	public void playCongratsVox(){
		if(BabyChooser.BabyIsMale){
			fxPlayer.clip = congrats_m;
		}else{
			fxPlayer.clip = congrats_f;
		}
		fxPlayer.Play();
	}

	public void playDrinkVox(){
		if(BabyChooser.BabyIsMale){
			fxPlayer.clip = drinkTutorial_m;
		}else{
			fxPlayer.clip = drinkTutorial_f;
		}
		fxPlayer.Play();
	}

	public void playFoodVox(){
		if(BabyChooser.BabyIsMale){
			fxPlayer.clip = foodTutorial_m;
		}else{
			fxPlayer.clip = foodTutorial_f;
		}
		fxPlayer.Play();
	}

	public void playRattleVox(){
		if(BabyChooser.BabyIsMale){
			fxPlayer.clip = rattleTutorial_m;
		}else{
			fxPlayer.clip = rattleTutorial_f;
		}
		fxPlayer.Play();
	}

	public void playWipeVox(){
		if(BabyChooser.BabyIsMale){
			fxPlayer.clip = wipeTutorial_m;
		}else{
			fxPlayer.clip = wipeTutorial_f;
		}
		fxPlayer.Play();
	}

	/// <summary>
	/// This is the only tutorial line without a male and female variant.
	/// </summary>
	public void playUtensilVox(){
		fxPlayer.clip = utensilTutorial;
		fxPlayer.Play();
	}

	public void playNegativeVox(){
		// Random.Range with int arguments excludes the upper bound, so ranNum is 1, 2 or 3, each
		// about equally likely. The final else therefore covers exactly 3.
		int ranNum = Random.Range(1,4);
		if(ranNum==1){
			fxPlayer.clip = negative1;
		}else if(ranNum==2){
			fxPlayer.clip = negative2;
		}else{
			fxPlayer.clip = negative3;
		}
		fxPlayer.Play();
	}

	public void playPositiveVox(){
		// The same three-way random pick as playNegativeVox.
		int ranNum = Random.Range(1,4);
		if(ranNum==1){
			fxPlayer.clip = positive1;
		}else if(ranNum==2){
			fxPlayer.clip = positive2;
		}else{
			fxPlayer.clip = positive3;
		}
		fxPlayer.Play();
	}
	
	public void playTapSfx(){
		fxPlayer.clip = tapSoundClip;
		fxPlayer.Play();
	}
	
	/// <summary>
	/// Plays the single babyNegative clip, unlike the three-way pick in playNegativeVox.
	/// </summary>
	public void playNegativeSfx(){
		fxPlayer.clip = babyNegative;
		fxPlayer.Play();
	}

	/// <summary>
	/// Plays the throwingFood clip.
	/// </summary>
	public void playFoodThroughSfx(){
		fxPlayer.clip = throwingFood;
		fxPlayer.Play();
	}

	public void playBurpSfx(){
		fxPlayer.clip = burp;
		fxPlayer.Play();
	}

	public void playBurpLongSfx(){
		fxPlayer.clip = burpLong;
		fxPlayer.Play();
	}

	public void playEatSfx(){
		fxPlayer.clip = eat;
		fxPlayer.Play();
	}

	public void playFoodPourSfx(){
		fxPlayer.clip = foodPour;
		fxPlayer.Play();
	}

	public void playDrinkSfx(){
		fxPlayer.clip = drinking;
		fxPlayer.Play();
	}

	public void playOpenDoorSfx(){
		fxPlayer.clip = openDoor;
		fxPlayer.Play();
	}

    public void playDaDaSfx()
    {
        fxPlayer.clip = DaDaClip;
        fxPlayer.Play();
    }


	public void playRubSfx()
	{
		fxPlayer.clip = RubSoundClip;
		fxPlayer.Play();
	}

	public void playWipeSfx(){
		fxPlayer.clip = wipeSoundClip;
		fxPlayer.Play();
	}

}
