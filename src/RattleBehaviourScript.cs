/*
 * Lets the player shake a rattle so the baby eats what is on the spoon. A press whose ray hits
 * this object picks the rattle up, enlarges it and turns it. Shakes while dragging play the rattle
 * sound. The sixth shake in one drag plays the eat animation if food is on the baby's mouth.
 * Eating moves the bowl and mouth sprites through three servings and then leads to the drink
 * guide. Releasing restores the rattle and, if food is still on the mouth, sets the spoon's
 * isFoodThroughAnimActivated again.
 */
using UnityEngine;

public class RattleBehaviourScript : MonoBehaviour {

	private DiningRoomSoundScript soundScript;
	public tk2dSprite soundObj;

	private DiningRoomScript diningRoomScript;
	public tk2dSprite scriptObj;

	private DiningRoomBabyScript babyScript;
	public tk2dSprite baby;

	private HandTutScript handTutScript;
	public tk2dSprite handTutObj;

	private SpoonBehaviourScript spoonScript;
	public tk2dSprite spoon;

	private DrinkBehaviourScript drinkScript;
	public tk2dSprite drink;

	private Rattle1AnimScript rattle1Script;
	public tk2dSprite rattle1;

	private Rattle2AnimScript rattle2Script;
	public tk2dSprite rattle2;

	public tk2dSprite pourFood;
	public tk2dSprite mouthDirt;

	private bool isObjTapped;
	private Vector3 oldPos;
	/// <summary>
	/// This is static, so every rattle instance shares it. Each instance's Start resets it to 0.
	/// </summary>
	private static int noOfSuccessfullEating = 0;

	private Vector2 updatedPos;

	private int moveCount;

	/// <summary>
	/// Shakes detected in the current drag. It is cleared on release.
	/// </summary>
	private int noOfMoveCount;




	private AudioSource fxPlayer;
	public AudioClip rattleSound;

	// Use this for initialization
	void Start () {

		noOfSuccessfullEating = 0;
		oldPos = transform.position;

		diningRoomScript = scriptObj.GetComponent<DiningRoomScript>();
		babyScript = baby.GetComponent<DiningRoomBabyScript>();
		handTutScript = handTutObj.GetComponent<HandTutScript>();
		spoonScript = spoon.GetComponent<SpoonBehaviourScript>();
		drinkScript = drink.GetComponent<DrinkBehaviourScript>();
		soundScript = soundObj.GetComponent<DiningRoomSoundScript>();

		rattle1Script = rattle1.GetComponent<Rattle1AnimScript>();
		rattle2Script = rattle2.GetComponent<Rattle2AnimScript>();

		fxPlayer = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
			RaycastHit hit;
			if (Physics.Raycast(ray ,out hit))
			{
				if (hit.collider.name == this.transform.name)
				{
					
					isObjTapped = true;
					soundScript.playTapSfx();
					updatedPos.x = Input.mousePosition.x;
					updatedPos.y = Input.mousePosition.y;
					// Scale z is set to 0 here. The release branch restores the scale to (0.5,1,0)
					// and turns the rattle back 90 degrees.
					transform.localScale = new Vector3(1f,1f,0);
					transform.Rotate(0f,0f,-90f);
				}
			}
		}

		if (isObjTapped) 
		{
			float tempX = Input.mousePosition.x;
			float tempY = Input.mousePosition.y + 40;
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(tempX,tempY,8f));
			// This flag stays false for the whole drag. The release branch sets it again only if
			// food is still on the baby's mouth.
			spoonScript.isFoodThroughAnimActivated = false;

			moveCount += 1;

			// Every 15th drag frame compares the pointer with the last sample, which is refreshed
			// only here. A shake therefore means more than 10 pixels of motion on either axis
			// across 15 frames.
			if (moveCount%15 == 0)
			{
				if ((updatedPos.x-tempX > 10) || (updatedPos.x-tempX < -10) || (updatedPos.y-tempY > 10) || (updatedPos.y-tempY < -10))
				{
					fxPlayer.clip = rattleSound;
					fxPlayer.Play();

					noOfMoveCount +=1;

					// The count must be exactly 6. If food was not on the mouth at the sixth
					// shake, later shakes in the same drag never trigger eating.
					if (noOfMoveCount == 6 && spoonScript.isFoodOnBabysMouth)
					{
						Debug.Log("Play Eat Anim Here");
						babyScript.PlayEatAnim();
						// Clearing this makes each serving eaten only once. It also stops the
						// release branch from setting the throw flag again.
						spoonScript.isFoodOnBabysMouth = false;
						soundScript.playEatSfx();
						Invoke("updateFoodInBowl",1.5f);
						rattle1Script.stopGlowAnim();
						rattle2Script.stopGlowAnim();


					}
				}
				updatedPos.x = tempX;
				updatedPos.y = tempY;
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			if (isObjTapped)
			{
				isObjTapped = false;
				transform.position = oldPos;
				transform.localScale = new Vector3(.5f,1f,0);
				transform.Rotate(0f,0f,90f);
			}

			moveCount = 0;
			noOfMoveCount = 0;

			if (spoonScript.isFoodOnBabysMouth)
			{
				spoonScript.isFoodThroughAnimActivated = true;
			}

		}
	}
	void updateFoodInBowl()
	{
		diningRoomScript.updateProgressBar(0.1f);
		noOfSuccessfullEating ++;
		// Each serving adds 0.1 to progress. The third serving hides the pour, clears isFoodOnBowl
		// and moves toward the drink step 2 s later. Counts above 3 only add progress.
		if (noOfSuccessfullEating == 1)
		{
			pourFood.SetSprite("foodPour12");
			mouthDirt.SetSprite("food-in-mouth_1");
			soundScript.playRattleVox();
		}else if (noOfSuccessfullEating == 2)
		{
			pourFood.SetSprite("foodPour13");
			mouthDirt.SetSprite("food-in-mouth_2");
			soundScript.playRattleVox();
		}else if (noOfSuccessfullEating == 3)
		{
			pourFood.gameObject.SetActive(false);
			mouthDirt.SetSprite("food-in-mouth_3");
			spoonScript.isFoodOnBowl = false;
			Invoke("PlayBabyPositiveAnim",2f);
		}


	}

	void PlayBabyPositiveAnim()
	{
		Debug.Log("Play Positive Anim when food has been finished");

		// The drink guide starts 1 s after this call, which is 3 s after the last serving.
		Invoke("MoveHandTut",1f);
		soundScript.playDrinkVox();
	}
	void MoveHandTut()
	{
		handTutScript.playHandTut(new Vector3(-2.75f,-1.7f,0),new Vector3(-0f,0.15f,0));
		// The guide and isDrinkActive are set in the same call.
		drinkScript.isDrinkActive = true;
	}
}
