/*
 * Lets the player drag a food item onto the bowl. A press whose ray hits a collider with this
 * object's name starts a drag, and the item then follows the pointer each frame. On release it
 * either fills the cane and queues the glow and tilt animations, or counts a miss. In both cases
 * it snaps back to where it started.
 */
using UnityEngine;

public class FoodItemBehaviourScript : MonoBehaviour {

	private DiningRoomScript diningRoomScript;
	public tk2dSprite scriptObj;

	private FoodCaneGlowScript foodCaneGlowScript;
	public tk2dSprite foodCaneGlow;

	private HandTutScript handTutScript;
	public tk2dSprite handTutObj;

	private TiltTutScript tiltScript;
	public tk2dSprite tiltObj;

	private DiningRoomSoundScript soundScript;
	public tk2dSprite soundObj;

	public tk2dSprite foodCane;
	public tk2dSprite bowl;

	private bool isObjTapped;
	private Vector3 oldPos;

	/// <summary>
	/// Misses since the last hand guide. It is reset to 0 when the third miss plays the guide.
	/// </summary>
	private int noOfDropsMissed;

	// Use this for initialization
	void Start () {
		oldPos = transform.position;
		diningRoomScript = scriptObj.GetComponent<DiningRoomScript>();
		foodCaneGlowScript = foodCaneGlow.GetComponent<FoodCaneGlowScript>();
		handTutScript = handTutObj.GetComponent<HandTutScript>();
		tiltScript = tiltObj.GetComponent<TiltTutScript>();
		soundScript = soundObj.GetComponent<DiningRoomSoundScript>();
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
				}
			}
		}

		if (isObjTapped) 
		{
			float tempX = Input.mousePosition.x;
			// The item is offset 40 pixels up so it sits above the finger. A z of 10 is the
			// distance in front of the camera where ScreenToWorldPoint places it.
			float tempY = Input.mousePosition.y + 40;
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(tempX,tempY,10f));
		}
		if (Input.GetMouseButtonUp(0))
		{
			// The bowl test runs on every release, whether or not this item was dragged. Only the
			// miss counting is gated by isObjTapped.
			if (renderer.bounds.Intersects(bowl.renderer.bounds))
			{
				Debug.Log("Collided With Bowl");

				ChangeFoodCane();
				foodCaneGlowScript.playFoodCaneGlowAnim();

				// The tilt guide waits 1.5 s, so it follows the glow that has just started.
				Invoke("PlayTiltAnim",1.5f);


			}else
			{
				if (isObjTapped)
				{
					noOfDropsMissed += 1;
					// Example: the third missed drop makes this 3. The guide then plays from
					// (-0.8,-3.4) toward (0,-1.7) and counting starts again.
					if (noOfDropsMissed >= 3)
					{
						noOfDropsMissed = 0;
						handTutScript.playHandTut(new Vector3(-0.8f,-3.4f,0),new Vector3(0f,-1.7f,0));
					}
				}

			}
			isObjTapped = false;
			transform.position = oldPos;
			
		}
	}
	void PlayTiltAnim()
	{
		tiltScript.playTiltAnimCCW();
	}
	void ChangeFoodCane()
	{
		// makeNoItemsActive runs before the cane is shown and given its sprite.
		diningRoomScript.makeNoItemsActive();
		foodCane.gameObject.renderer.enabled = true;
		
		// Item names food1 to food8 pick sprite foodNP for N from 1 to 8. Any other name shows the
		// cane with its sprite unchanged.
		if (transform.name == "food1")
		{
			foodCane.SetSprite("food1P");
		}else if (transform.name == "food2")
		{
			foodCane.SetSprite("food2P");
		}else if (transform.name == "food3")
		{
			foodCane.SetSprite("food3P");
		}else if (transform.name == "food4")
		{
			foodCane.SetSprite("food4P");
		}else if (transform.name == "food5")
		{
			foodCane.SetSprite("food5P");
		}else if (transform.name == "food6")
		{
			foodCane.SetSprite("food6P");
		}else if (transform.name == "food7")
		{
			foodCane.SetSprite("food7P");
		}else if (transform.name == "food8")
		{
			foodCane.SetSprite("food8P");
		}
	}


}
