/*
 * Lets the player drag a onesie item onto the baby. The item follows the pointer while held and
 * snaps back on release. If its bounds overlap onesieCollider at release, the onesie sprite
 * changes, the choice goes into KeepThisValue.DressImg, and half a second later the mouth smiles.
 * The first such smile from any onesie item also adds 0.2 progress, starts the wearable sock's
 * glow animation and, 1.5 seconds later, plays the socks voice, pointing the player to the next
 * step.
 */
using UnityEngine;

public class DR_OnesieItemScript : MonoBehaviour {

	DR_GameControllerScript gameControllerScript;
	public tk2dSprite gameController;

	DR_wdSockScript wdSockScript;
	public tk2dSprite wdSock;

	DR_BabyMouthScript babyMouthScript;
	public tk2dSprite babyMouth;

	private DR_SoundScript soundScript;
	public tk2dSprite soundObj;
	
	private bool isObjTapped;
	private Vector3 oldPos;
	
	public tk2dSprite onesie;
	public tk2dSprite onesieCollider;

	/// <summary>
	/// Static, so every onesie item shares it. Only the first smile from any of them advances
	/// progress and triggers the sock prompt, and each Start clears it.
	/// </summary>
	static bool isProgressBarUpdated = false;

	void Start () {
		isProgressBarUpdated = false;
		gameControllerScript = gameController.GetComponent<DR_GameControllerScript> ();
		wdSockScript = wdSock.GetComponent<DR_wdSockScript> ();
		babyMouthScript = babyMouth.GetComponent<DR_BabyMouthScript> ();
		soundScript = soundObj.GetComponent<DR_SoundScript> ();
		
		// The home position the item returns to after every release.
		oldPos = transform.position;
	}
	

	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			//Work out where the touch hit 
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
				//	Check if the touch hit this item
				if(hit.collider.name==transform.name)
				{
					// The drag starts only if the ray's first hit carries this item's name.
					isObjTapped = true;
					soundScript.playTapSfx();
				}
			}
		}
		
		
		
		if(isObjTapped)
		{
			float x = Input.mousePosition.x;
			// The 20-pixel lift keeps the item just above the pointer. A depth of 10 puts it 10
			// units in front of the main camera.
			float y = Input.mousePosition.y + 20;
			
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (x, y, 10.0f));
		}
		
		if(Input.GetMouseButtonUp(0))
		{			
			// The drop counts only if the renderer bounding boxes overlap on the release frame.
			if(renderer.bounds.Intersects(onesieCollider.renderer.bounds))
			{
				Debug.Log("Collided With Onesie");
				ChangeOnesie();
				// The follow-up runs 0.5 seconds after the swap. Invoke calls it by name.
				Invoke ("CallSockGlowAnim", 0.5f);
			}
			isObjTapped = false;
			transform.position = oldPos;
		}
	}

	void CallSockGlowAnim()
	{
		babyMouthScript.PlayMouthAnim ();

		// Later onesie swaps only smile, without adding progress or replaying the sock prompt.
		if (!isProgressBarUpdated) {
			isProgressBarUpdated = true;
			gameControllerScript.updateProgressBar(0.2f);
			wdSockScript.playAnim ();
			// The socks voice plays on the sound object's AudioSource 1.5 seconds after the glow
			// starts.
			Invoke ("playVox", 1.5f);
		}
	}

	void playVox()
	{
		soundScript.playSocksVox ();
	}

	void ChangeOnesie()
	{
		onesie.renderer.enabled = true;

		// Names onesie1 to onesie8 select the sprite and the stored DressImg. Any other name only
		// turns on the onesie renderer.
		if(transform.name == "onesie1")
		{
			onesie.SetSprite("Onesie1");
			KeepThisValue.DressImg = "Onesie-001";
		}
		else if(transform.name == "onesie2")
		{
			onesie.SetSprite("Onesie2");
			KeepThisValue.DressImg = "Onesie-002";
		}
		else if(transform.name == "onesie3")
		{
			onesie.SetSprite("Onesie3");
			KeepThisValue.DressImg = "Onesie-003";
		}
		else if(transform.name == "onesie4")
		{
			onesie.SetSprite("Onesie4");
			KeepThisValue.DressImg = "Onesie-004";
		}
		else if(transform.name == "onesie5")
		{
			onesie.SetSprite("Onesie5");
			KeepThisValue.DressImg = "Onesie-005";
		}
		else if(transform.name == "onesie6")
		{
			onesie.SetSprite("Onesie6");
			KeepThisValue.DressImg = "Onesie-006";
		}
		else if(transform.name == "onesie7")
		{
			onesie.SetSprite("Onesie7");
			KeepThisValue.DressImg = "Onesie-007";
		}
		else if(transform.name == "onesie8")
		{
			onesie.SetSprite("Onesie8");
			KeepThisValue.DressImg = "Onesie-008";
		}
	}
}
