/*
 * Plays the baby's animations. On each call it picks the male clip name, or the same name with an
 * F suffix, from BabyChooser.BabyIsMale. The positive and forbid reactions also play a voice line.
 * Start caches the food-through, sound and animator components and then begins the idle clip.
 */
using UnityEngine;

public class DiningRoomBabyScript : MonoBehaviour {
	
	private FoodThroughScript foodThrScript;
	public tk2dSprite foodThrough;

	private DiningRoomSoundScript soundScript;
	public tk2dSprite soundObj;

	tk2dSpriteAnimator babyAnimator;
	// Use this for initialization
	void Start () {
		foodThrScript = foodThrough.GetComponent<FoodThroughScript>();
		soundScript = soundObj.GetComponent<DiningRoomSoundScript>();
		babyAnimator = GetComponent<tk2dSpriteAnimator>();
		PlayIdleAnim();
	}
	
	// Update is called once per frame
	void Update () {
		 
	}
	
	public void PlayIdleAnim() {
		if(BabyChooser.BabyIsMale) {
			babyAnimator.Play("IdleAnim");
		} else {
			babyAnimator.Play("IdleAnimF");
		}
		 
	}
	
	/// <summary>
	/// Called by the bib and bowl items after a successful drop.
	/// </summary>
	public void PlayPositiveAnim() {
		
		if(BabyChooser.BabyIsMale) {
			babyAnimator.Play("PositiveAnim");
		} else {
			babyAnimator.Play("PositiveAnimF");
		}
		
		soundScript.playPositiveVox();
	}
	
	public void PlayMouthOpenAnim() {
		if(BabyChooser.BabyIsMale) {
			babyAnimator.Play("MouthOpenAnim");
		} else {
			babyAnimator.Play("MouthOpenAnimF");
		}	 
	}
	
	public void PlayFoodInMouthAnim() {
		if(BabyChooser.BabyIsMale) {
			babyAnimator.Play("FoodInMouthAnim");
		} else {
			babyAnimator.Play("FoodInMouthAnimF");
		}
	 
	}
	
	public void PlayEatAnim() {
		if(BabyChooser.BabyIsMale) {
			babyAnimator.Play("EatAnim");
		} else {
			babyAnimator.Play("EatAnimF");
		}
	 
	}
	
	/// <summary>
	/// Besides the baby clip, this makes the food-through sprite opaque white and starts its own
	/// animation.
	/// </summary>
	public void PlayFoodTroughAnim() {
		if(BabyChooser.BabyIsMale) {
			babyAnimator.Play("FoodThroughAnim");
		} else {
			babyAnimator.Play("FoodThroughAnimF");
		}
		
		foodThrough.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		foodThrScript.playFoodThroughAnim();
	}
	
	public void PlayForbidAnim() {
		if(BabyChooser.BabyIsMale) {
			babyAnimator.Play("ForbidAnim");
		} else {
			babyAnimator.Play("ForbidAnimF");
		}
		
		soundScript.playNegativeVox();
	}
	
	/// <summary>
	/// Plays the same clips as PlayEatAnim.
	/// </summary>
	public void PlayDrinkAnim() {
		if(BabyChooser.BabyIsMale) {
			babyAnimator.Play("EatAnim");
		} else {
			babyAnimator.Play("EatAnimF");
		}
	 
	}
	
	/// <summary>
	/// Stops whichever clip is playing without choosing a new one.
	/// </summary>
	public void StopAnim(){
		babyAnimator.Stop();
	}
	
}
