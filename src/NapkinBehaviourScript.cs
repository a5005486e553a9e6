/*
 * Lets the player wipe the splat with a napkin. Any press while FoodThroughScript reports dirt
 * starts a drag, and the napkin follows the pointer. Each sampled rub fades the splat, until it is
 * swapped for Splt_0 and the dirt flag is cleared. Releasing snaps the napkin back.
 */
using UnityEngine;

public class NapkinBehaviourScript : MonoBehaviour {

	private FoodThroughScript foodThroughScript;
	public tk2dSprite foodThrough;

	private DiningRoomSoundScript soundScript;
	public tk2dSprite soundObj;

	private bool isObjTapped;
	private Vector3 oldPos;
	private Vector2 updatedPos;

	private int moveCount;

	/// <summary>
	/// Splat alpha, which drops by 0.15 per rub. After seven rubs it falls below 0, and the next
	/// rub finishes the wipe.
	/// </summary>
	private float alfaValue = 1;

	// Use this for initialization
	void Start () {
		oldPos = transform.position;
		foodThroughScript = foodThrough.GetComponent<FoodThroughScript>();
		soundScript = soundObj.GetComponent<DiningRoomSoundScript>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			// There is no raycast here, so a press anywhere on screen starts the wipe.
			if (foodThroughScript.isDirtOnScreen)
			{
				isObjTapped = true;
				updatedPos.x = Input.mousePosition.x;
				updatedPos.y = Input.mousePosition.y;
			}
		}

		if (isObjTapped) 
		{
			float tempX = Input.mousePosition.x;
			float tempY = Input.mousePosition.y + 20;
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(tempX,tempY,8f));

			moveCount += 1;

			// Only every 10th drag frame is tested. updatedPos holds the previous frame's pointer,
			// so a rub means more than 10 pixels of motion on either axis within that one frame.
			if (moveCount%10 == 0)
			{
				if ((updatedPos.x-tempX > 10) || (updatedPos.x-tempX < -10) || (updatedPos.y-tempY > 10) || (updatedPos.y-tempY < -10))
				{
					soundScript.playRubSfx();
					if (alfaValue > 0.0f)
					{
						alfaValue -= 0.15f;
						foodThrough.color = new Color(1f,1f,1f,alfaValue);
					}else
					{
						foodThrough.SetSprite("Splt_0");
						foodThrough.color = new Color(1f,1f,1f,1f);
						alfaValue = 1;
						foodThroughScript.isDirtOnScreen = false;
					}
				}
			}

			updatedPos.x = tempX;
			updatedPos.y = tempY;

		}
		if (Input.GetMouseButtonUp(0))
		{
			isObjTapped = false;
			transform.position = oldPos;
			moveCount = 0;
			// Releasing after at least five rubs (alpha about 0.25) also counts as a full wipe.
			if (alfaValue < 0.3f)
			{
				foodThrough.SetSprite("Splt_0");
				foodThrough.color = new Color(1f,1f,1f,1f);
				alfaValue = 1;
				foodThroughScript.isDirtOnScreen = false;
			}
		}
	}
}
