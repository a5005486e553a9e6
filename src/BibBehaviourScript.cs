/*
 * Lets the player drag the glowing bib over the baby's face to wipe off food, with the mouth
 * sprite changing in three stages. Update handles press, drag and release each frame. A release
 * after the mouth is clean starts the positive animation and a one-time progress bump, and three
 * seconds later the burp tutorial.
 */
using UnityEngine;

public class BibBehaviourScript : MonoBehaviour
{
	public tk2dSprite soundObj;
	
	private DiningRoomSoundScript soundScript;
	public tk2dSprite baby;
	private DiningRoomBabyScript babyScript;
	public tk2dSprite scriptObj;
	private DiningRoomScript diningRoomScript;
	public tk2dSprite bibGlow;
	public tk2dSprite babyFace;
	public tk2dSprite mouthDirt;
	private bool isProgressBarUpdated;
	private BibGlowBehaviourScript bibGlowScript;
	public bool isBibGlowing;
	private bool isObjTapped = false;
	private Vector3 oldPos;
	public tk2dSprite mom;
	public tk2dSprite burpBaby;
	public tk2dSprite burpTut;
	
	private Vector2 updatedPos;
	private int moveCount = 0;
	private int noOfMoveCount = 0;
	private bool isDirtCleared = false;
	
	
	void Start ()
	{
		moveCount = 0;
		noOfMoveCount = 0;
		oldPos = transform.position;
		babyScript = baby.GetComponent<DiningRoomBabyScript>();
		bibGlowScript = bibGlow.GetComponent<BibGlowBehaviourScript>();
		diningRoomScript = scriptObj.GetComponent<DiningRoomScript>();
		soundScript = soundObj.GetComponent<DiningRoomSoundScript>();

	}
	
	void Update () 
	{

		if(Input.GetMouseButtonDown(0))
		{	
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit))
			{	
				// A grab needs a raycast hit on an object with this name while the glow is active;
				// BibGlowBehaviourScript sets isBibGlowing.
				if(hit.collider.name == transform.name && isBibGlowing)
				{
					isObjTapped = true;
					updatedPos.x = Input.mousePosition.x;
					updatedPos.y = Input.mousePosition.y;
				}
			}
				
		}
		
		if(isObjTapped)
		{
			float mousX = Input.mousePosition.x;
			// The bib follows the pointer 40 pixels above it, placed 10 units in front of the
			// camera.
			float mousY = (Input.mousePosition.y+40);
			
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3(mousX, mousY,10));
			
			if(renderer.bounds.Intersects(babyFace.renderer.bounds))
			{
				Debug.Log("Collided With Baby Face");
				moveCount ++;
				// Only every fourth overlapping frame is tested, and updatedPos is refreshed on
				// every overlapping frame.
				if(moveCount % 4 == 0)
				{
					// A wipe counts only when the pointer moved more than 5 pixels on either axis
					// since the previous overlapping frame; for example, x of 100 then 107 gives
					// -7, which counts.
					if((updatedPos.x - mousX)>5 || (updatedPos.x - mousX)< -5 || (updatedPos.y - mousY) > 5 || (updatedPos.y - mousY) < -5)
					{
						soundScript.playWipeSfx();
						noOfMoveCount ++;
						// Nine wipes clear the mouth: at 3 and 6 the dirt sprite gets lighter, and
						// at 9 the glow stops so the bib can no longer be grabbed.
						if(noOfMoveCount == 3)
						{
							mouthDirt.SetSprite("food-in-mouth_2");
						}
						else if(noOfMoveCount == 6)
						{
							mouthDirt.SetSprite("food-in-mouth_1");
						}
						else if(noOfMoveCount == 9)
						{
							bibGlowScript.stopBibGlowAnim();
							isBibGlowing = false;
							mouthDirt.SetSprite("Splt_0");
							isDirtCleared = true;
						}
					}
				}
				updatedPos.x = mousX;
				updatedPos.y = mousY;
			}
		}
		if(Input.GetMouseButtonUp(0))
		{
			transform.position = oldPos;
			isObjTapped = false;
			if(isDirtCleared)
			{
				isDirtCleared = false;
				babyScript.PlayPositiveAnim();
				Invoke("MakeBurbVisible", 3);
				// Progress goes up by 0.1 only once per scene, even if the bib is cleaned again.
				if(!isProgressBarUpdated)
				{
					isProgressBarUpdated = true;
					diningRoomScript.updateProgressBar(0.1f);
				}
			}
		}
	}
	
	void MakeBurbVisible()
	{
		
		if(BabyChooser.BabyIsMale)
		{
			mom.SetSprite("baby_brb_mom");	
		}
		else
		{
			mom.SetSprite("baby_brb_momF");
		}
		mom.gameObject.SetActive(true);
		burpBaby.gameObject.SetActive(true);
		burpTut.gameObject.SetActive(true);
		
		soundScript.playBurpVox();
	}
}
