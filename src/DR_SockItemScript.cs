/*
 * Lets the player drag a sock item onto the baby. It follows the pointer while held and snaps back
 * on release. If its bounds overlap socksCollider at release, the socks sprite changes and half a
 * second later the mouth smiles. The first such smile from any sock item adds 0.2 progress, starts
 * the wearable cap's glow animation and, 1.5 seconds later, plays the cap voice. Unlike the onesie
 * and cap items, nothing is stored in KeepThisValue.
 */
using UnityEngine;

public class DR_SockItemScript : MonoBehaviour {

	DR_GameControllerScript gameControllerScript;
	public tk2dSprite gameController;

	DR_wdCapScript wdCapScript;
	public tk2dSprite wdCap;

	DR_BabyMouthScript babyMouthScript;
	public tk2dSprite babyMouth;

	private DR_SoundScript soundScript;
	public tk2dSprite soundObj;
	
	private bool isObjTapped;
	private Vector3 oldPos;
	
	public tk2dSprite socks;
	public tk2dSprite socksCollider;

	/// <summary>
	/// Static and shared by every sock item, so only the first smile from any of them advances
	/// progress. Each Start clears it.
	/// </summary>
	static bool isProgressBarUpdated = false;

	void Start () {
		isProgressBarUpdated = false;
		gameControllerScript = gameController.GetComponent<DR_GameControllerScript> ();
		wdCapScript = wdCap.GetComponent<DR_wdCapScript> ();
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
					isObjTapped = true;
					soundScript.playTapSfx();
				}
			}
		}



		if(isObjTapped)
		{
			float x = Input.mousePosition.x;
			// The 20-pixel lift keeps the item just above the pointer while it is dragged.
			float y = Input.mousePosition.y + 20;
			
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (x, y, 10.0f));
		}
		
		if(Input.GetMouseButtonUp(0))
		{			
			// The drop counts only if the renderer bounding boxes overlap on the release frame.
			if(renderer.bounds.Intersects(socksCollider.renderer.bounds))
			{
				Debug.Log("Collided With Socks");
				ChangeSocks();
				Invoke ("CallSockGlowAnim", 0.5f);
			}
			isObjTapped = false;
			transform.position = oldPos;
		}
	}
	
	void CallSockGlowAnim()
	{
		babyMouthScript.PlayMouthAnim ();

		// Later sock swaps only smile, without adding progress or replaying the cap prompt.
		if (!isProgressBarUpdated) {
			isProgressBarUpdated = true;
			gameControllerScript.updateProgressBar(0.2f);
			wdCapScript.playAnim ();
			// The cap voice plays 1.5 seconds after the cap glow starts.
			Invoke ("playVox", 1.5f);
		}
	}

	void playVox()
	{
		soundScript.playCapVox ();
	}
	
	void ChangeSocks()
	{
		socks.renderer.enabled = true;
		
		// Names socks1 to socks8 select the sprite. Any other name only turns on the socks
		// renderer.
		if(transform.name == "socks1")
		{
			socks.SetSprite("Socks1");
		}
		else if(transform.name == "socks2")
		{
			socks.SetSprite("Socks2");
		}
		else if(transform.name == "socks3")
		{
			socks.SetSprite("Socks3");
		}
		else if(transform.name == "socks4")
		{
			socks.SetSprite("Socks4");
		}
		else if(transform.name == "socks5")
		{
			socks.SetSprite("Socks5");
		}
		else if(transform.name == "socks6")
		{
			socks.SetSprite("Socks6");
		}
		else if(transform.name == "socks7")
		{
			socks.SetSprite("Socks7");
		}
		else if(transform.name == "socks8")
		{
			socks.SetSprite("Socks8");
		}
	}
}
