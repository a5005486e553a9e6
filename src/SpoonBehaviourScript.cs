/*
 * Drives the feeding game. The player drags the spoon, touches the bowl to load food, then wiggles
 * it over the baby's face until the mouth opens. Loading needs food in the bowl and no dirt on
 * screen (per FoodThroughScript). It also plays the forbid animation, hides the eyes briefly and
 * plays a negative sound with a circular hand hint. Over the face, the fourth sampled movement
 * opens the mouth, and eatFood checks a second later whether the bite landed. A bite starts a
 * 5-second timer that ends in the food-through animation.
 */
using UnityEngine;

public class SpoonBehaviourScript : MonoBehaviour {


	private DiningRoomBabyScript babyScript;
	private HandTutScript handTutScript;
	private FoodThroughScript foodThroughScript;
	public tk2dSprite foodThrough;

	private DiningRoomSoundScript soundScript;
	public tk2dSprite soundObj;
	private Rattle1AnimScript rattle1Script;
	public tk2dSprite rattle1;
	private Rattle2AnimScript rattle2Script;
	public tk2dSprite rattle2;

	public tk2dSprite handTutObj;
	public tk2dSprite bowl;
	public tk2dSprite baby;
	public tk2dSprite eyes;
	public tk2dSprite babyFace;
	public tk2dSprite spoonFood;

	private bool isCollidedWithBowl;
	private bool isObjTapped;
	/// <summary>
	/// Public and only read or cleared here. The food-through timer runs only while
	/// isFoodOnBabysMouth and isFoodThroughAnimActivated are both true.
	/// </summary>
	public bool isFoodOnBowl;
	private bool isFoodOnSpoon;
	private bool isBabyMouthOpen;
	public bool isFoodOnBabysMouth;
	public bool isFoodThroughAnimActivated;

	private Vector3 oldPos;
	private Vector2 updatedPos;
	/// <summary>
	/// moveCount counts frames spent over the face. noOfMoveCount counts sampled frames where the
	/// spoon moved more than 5 pixels.
	/// </summary>
	private int moveCount;
	private int noOfMoveCount;
	private float foodThroughAnimCount;
	/// <summary>
	/// Counts missed bites. It is not cleared by a successful bite, only when it reaches 3.
	/// </summary>
	private int noOfDropsMissed;


	void Start () {
		moveCount = 0;
		noOfMoveCount = 0;
		foodThroughAnimCount = 0;
		noOfDropsMissed = 0;

		// The spoon's home position, restored on release and after a bite.
		oldPos = this.transform.position;

		babyScript = baby.GetComponent<DiningRoomBabyScript>();
		handTutScript = handTutObj.GetComponent<HandTutScript>();
		foodThroughScript = foodThrough.GetComponent<FoodThroughScript>();
		rattle1Script = rattle1.GetComponent<Rattle1AnimScript>();
		rattle2Script = rattle2.GetComponent<Rattle2AnimScript>();
		soundScript = soundObj.GetComponent<DiningRoomSoundScript>();
	}


	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			//Work out where the touch hit 
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
			//Check if the touch hit the spoon
				if(hit.collider.name==transform.name)
				{
					isObjTapped = true;
					soundScript.playTapSfx();
					updatedPos.x = Input.mousePosition.x;
					updatedPos.y = Input.mousePosition.y;
				}
			}
		}

		if(isObjTapped)
		{
			// These offsets place the spoon left of and below the pointer. The same offset values
			// feed the movement check below.
			float x = Input.mousePosition.x - 70;
			float y = Input.mousePosition.y - 25;
			
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (x, y, 10.0f));

			// Runs at most once per drag, because isCollidedWithBowl stays true until release, and
			// never while food is in the mouth.
			if(!isCollidedWithBowl && !isFoodOnBabysMouth)
			{
				if(renderer.bounds.Intersects(bowl.renderer.bounds))
				{
					isCollidedWithBowl = true;

					// Loading needs food in the bowl and no dirt reported on screen.
					if(isFoodOnBowl == true && foodThroughScript.isDirtOnScreen == false)
					{
						isFoodOnSpoon = true;
						spoonFood.renderer.enabled = true;
					
						babyScript.PlayForbidAnim ();
						eyes.renderer.enabled = false;
						// The eyes are hidden during the forbid animation and shown again 1.5
						// seconds later.
						Invoke ("MakeEyesVisible", 1.5f);

						handTutScript.playHandTutCircular (new Vector3 (0.0f, 0.5f, -1.0f), 0.4f);
						soundScript.playNegativeSfx();
					}
				}
			}

			if(!isFoodOnBabysMouth)
			{
				if(renderer.bounds.Intersects(babyFace.renderer.bounds))
				{
					moveCount= moveCount + 1;
				
					// Samples every fourth frame over the face. updatedPos is refreshed on every
					// face frame, so each sample compares this frame with the previous one.
					if(moveCount%4 == 0)
					{
						// A move counts when x or y changed by more than 5 pixels in either
						// direction.
						if((updatedPos.x - x) > 5 || (updatedPos.x - x) < -5 || (updatedPos.y - y) > 5 || (updatedPos.y - y) < -5)
							{
								noOfMoveCount = noOfMoveCount + 1;
				
								// Example: samples at frames 4, 8, 12 and 16 that each moved over
								// 5 pixels make noOfMoveCount 4, and the mouth opens; later moves
								// in the same stay queue no more bites.
								if(noOfMoveCount == 4)
								{
									// This is set even for an empty spoon, but only a loaded spoon
									// plays the open animation and schedules eatFood.
									isBabyMouthOpen = true;
									if(isFoodOnBowl == true && isFoodOnSpoon == true)
									{
										babyScript.PlayMouthOpenAnim();
										// eatFood checks again after 1 second, because by then the
										// spoon may have left the face or been released.
										Invoke ("eatFood",1.0f);
									}							
								}
							}
					}
			     	updatedPos.x = x;
					updatedPos.y = y;
				}
				else	
				{
					// Leaving the face resets the count, so all four moves must happen during one
					// stay.
					isBabyMouthOpen = false;
					moveCount = 0;
					noOfMoveCount = 0;
				}
			}			
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			// Releasing a loaded spoon before the baby has eaten replays the hand tutorial.
			if(isFoodOnSpoon && !isFoodOnBabysMouth)
			{
				handTutScript.playHandTut(new Vector3 (2.75f, -1.7f, 0.0f), new Vector3(0.1f, -1.0f, 0.0f));
			}

			isCollidedWithBowl = false;
			isObjTapped = false;
			transform.position = oldPos;
			
			// Release clears all per-drag state, so the spoon is always emptied and must be
			// reloaded at the bowl.
			isBabyMouthOpen = false;
			isFoodOnSpoon = false;
			spoonFood.renderer.enabled = false;
	
			moveCount = 0;
			noOfMoveCount = 0;
		}


		//Food going through animation
		if(isFoodOnBabysMouth == true && isFoodThroughAnimActivated == true)
		{
			// Counts seconds. Example: at 60 frames per second, the 5-second mark is reached after
			// about 300 frames, and the animation plays once as both flags clear.
			foodThroughAnimCount = foodThroughAnimCount + (1*Time.deltaTime);
			if(foodThroughAnimCount >= 5)
			{
				Debug.Log("Play food through anim");
				babyScript.PlayFoodTroughAnim();		
				isFoodOnBabysMouth = false;
				isFoodThroughAnimActivated = false;
			}
		}
		else
		{
			// Any frame without both flags restarts the timer from 0.
			foodThroughAnimCount = 0;
		}
	}


	void eatFood()
	{
		// All three conditions hold only while the loaded spoon is still held over the face,
		// because release clears isFoodOnSpoon and isBabyMouthOpen.
		if (renderer.bounds.Intersects(babyFace.renderer.bounds) && isFoodOnSpoon == true && isBabyMouthOpen == true)
		{
			babyScript.PlayFoodInMouthAnim();
			isFoodOnBabysMouth = true;
			isFoodThroughAnimActivated = true;

			isObjTapped = false;
			// A successful bite ends the drag and sends the spoon home without waiting for
			// release.
			transform.position = oldPos;

			rattle1Script.playGlowAnim();
			rattle2Script.playGlowAnim();
			handTutScript.playHandTut(new Vector3 (-3.3f, -1.0f, 0.0f), new Vector3(-2.0f, 0.5f, 0.0f));
		}
		else
		{
			
			// A miss counts only while the spoon is still held and the bowl has food.
			if(isObjTapped && isFoodOnBowl)
			{
				babyScript.PlayIdleAnim();
				noOfDropsMissed = noOfDropsMissed + 1;

				// Example: the third miss since the last reset replays the hand tutorial and sets
				// the count back to 0.
				if(noOfDropsMissed >= 3)
				{
					noOfDropsMissed = 0;
					handTutScript.playHandTut(new Vector3 (2.75f, -1.7f, 0.0f), new Vector3(0.1f, -1.0f, 0.0f));
				}
			}
		}
	}


	/// <summary>
	/// Restores the eyes hidden when the spoon was loaded, 1.5 seconds earlier.
	/// </summary>
	void MakeEyesVisible()
	{
		eyes.renderer.enabled = true;
	}

	void MoveHandTut()
	{
		handTutScript.playHandTut(new Vector3 (-3.6f, -0.8f, 0.0f), new Vector3(-0.9f, -0.0f, 0.0f));
	}

}
