/*
 * Lets the player wipe cream off the body by dragging this object once DR_wdCreamScript has set
 * isCreamOnBody. While it is held, the object follows the pointer, and each qualifying move plays
 * a wipe sound and lowers the cream sprite's alpha by 0.1. On release it snaps back to its start.
 * If the alpha has dropped under 0.3, the cream is cleared, the powder glows and the mouth
 * animates. The first time only, the progress bar also advances and the voice and hand tutorial
 * follow.
 */
using UnityEngine;

public class DR_napkinScript : MonoBehaviour {
	
	DR_GameControllerScript gameControllerScript;
	public tk2dSprite gameController;
	
	bool isProgressBarUpdated;
	
	DR_wdPowderScript wdPowderScript;
	public tk2dSprite wdPowder;
	
	DR_BabyMouthScript babyMouthScript;
	public tk2dSprite babyMouth;
	
	HandTutScript handTutScript;
	public tk2dSprite handTutObj;	
	
	DR_SoundScript soundScript;
	public tk2dSprite soundObj;
	
	public tk2dSprite creamOnBody;
	bool isObjTapped;
	Vector3 oldPos;
	Vector2 updatedPos;
	
	int moveCount;
	int noOfMoveCount;
	
	float alfaValue = 1f;
	
	public bool isCreamOnBody;
	
	// Use this for initialization
	void Start () {
		
		oldPos = transform.position;
		
		gameControllerScript = gameController.GetComponent<DR_GameControllerScript>();
		wdPowderScript = wdPowder.GetComponent<DR_wdPowderScript>();
		babyMouthScript = babyMouth.GetComponent<DR_BabyMouthScript>();
		handTutScript = handTutObj.GetComponent<HandTutScript>();
		soundScript = soundObj.GetComponent<DR_SoundScript>();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonDown(0))
		{
			// A press anywhere on screen starts the wipe; no raycast checks that this object was
			// hit.
			if(isCreamOnBody)
			{
				isObjTapped = true;
				updatedPos.x = Input.mousePosition.x;
				updatedPos.y = Input.mousePosition.y;
				creamOnBody.SetSprite("CreamOnBody2");
				
			}
		}
		
		if(isObjTapped)
		{
			float x = Input.mousePosition.x;
			// The object is placed 20 pixels above the finger, which keeps it visible while
			// dragging.
			float y = Input.mousePosition.y + 20;
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 8f));
			
			moveCount++;
			// Movement is tested only every fifth frame, against the position stored on the
			// previous frame, so a qualifying move is more than 10 pixels on one axis within a
			// single frame.
			if(moveCount%5 == 0)
			{	
				if((updatedPos.x - x) > 10 || (updatedPos.x - x) < -10 || (updatedPos.y - y) > 10 || (updatedPos.y - y) < -10)
				{
					noOfMoveCount++;
					soundScript.playWipeSfx();
					if(alfaValue > 0)
					{
						// Starting from 1, about eight qualifying moves bring the alpha near 0.2,
						// under the 0.3 checked at release.
						alfaValue -= 0.1f;
						creamOnBody.color = new Color(1f,1f,1f,alfaValue);
					}
				}
			}
			updatedPos.x = x;
			updatedPos.y = y;
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			isObjTapped = false;
			transform.position = oldPos;
			
			moveCount = 0;
			noOfMoveCount = 0;
			
			if(alfaValue < 0.3f)
			{
				creamOnBody.color = new Color(1f,1f,1f,0f);
				alfaValue = 1f;
				isCreamOnBody = false;
				wdPowderScript.playAnim();
				babyMouthScript.PlayMouthAnim();
				
				
				// This flag keeps repeated wipes from advancing the progress bar again or
				// replaying the voice and tutorial.
				if(isProgressBarUpdated == false)
				{
					isProgressBarUpdated = true;
					gameControllerScript.updateProgressBar(0.2f);
					Invoke("playVox", 1f);
					Invoke("MoveHandTut", 2.5f);
				}
			}
		}
	}
	
	
	void playVox()
	{
		soundScript.playPowderVox();
	}
	
	void MoveHandTut()
	{
		handTutScript.playHandTut(new Vector3(4.3f,-3f,3.8f),new Vector3(0,-0.5f,3.8f));
	}
}
