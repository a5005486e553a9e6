/*
 * Plays the pour animation and finishes it on a timer chain. 1.2 s after playFoodPourAnim, the
 * cane is hidden, the baby reacts and the spoon is told food is in the bowl. 2.5 s after that, a
 * hand guide plays.
 */
using UnityEngine;

public class FoodPourScript : MonoBehaviour {

	private DiningRoomBabyScript babyScript;
	public tk2dSprite baby;

	private DiningRoomScript diningRoomScript;
	public tk2dSprite scriptObj;

	/// <summary>
	/// Limits the progress bar gain to one 0.1 step per instance, even if the pour is played again.
	/// </summary>
	private bool isProgressBarUpdated;

	private HandTutScript handTutScript;
	private SpoonBehaviourScript spoonScript;

	public tk2dSprite handTutObj;
	public tk2dSprite spoon;

	private tk2dSpriteAnimator foodPourAnimator;

	public tk2dSprite foodCane;
	// Use this for initialization
	void Start () {
		foodPourAnimator = GetComponent<tk2dSpriteAnimator>();
		diningRoomScript = scriptObj.GetComponent<DiningRoomScript>();
		babyScript = baby.GetComponent<DiningRoomBabyScript>();
		handTutScript = handTutObj.GetComponent<HandTutScript>();
		spoonScript = spoon.GetComponent<SpoonBehaviourScript>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void playFoodPourAnim()
	{
		foodPourAnimator.Play("foodPourAnim");
		Invoke("removeFoodCane",1.2f);
	}
	void removeFoodCane()
	{
		Debug.Log("Food Cane removed");
		foodCane.gameObject.SetActive(false);
		babyScript.PlayPositiveAnim();
		// This flag is set only once the pour has finished, not when playFoodPourAnim is called.
		spoonScript.isFoodOnBowl = true;
		
		
		if (!isProgressBarUpdated)
		{
			isProgressBarUpdated = true;
			diningRoomScript.updateProgressBar(0.1f);
		}
		
		Invoke("MoveHandTut",2.5f);
	}
	void MoveHandTut()
	{
		handTutScript.playHandTut(new Vector3(2.75f,-1.7f,0),new Vector3(0.1f,-1f,0));

	}	

}
