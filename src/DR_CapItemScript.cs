/*
 * Lets the player drag a cap item onto the baby. A tap that raycasts onto this object starts the
 * drag, the item follows the pointer each frame, and on release it snaps back to where it started.
 * If its bounds overlap capCollider at release, the cap sprite changes, the choice goes into
 * KeepThisValue, and half a second later the mouth smiles. The first smile from any cap item also
 * adds 0.2 to the game controller's progress.
 */
using UnityEngine;

public class DR_CapItemScript : MonoBehaviour {

	DR_GameControllerScript gameControllerScript;
	public tk2dSprite gameController;

	DR_BabyMouthScript babyMouthScript;
	public tk2dSprite babyMouth;

	private DR_SoundScript soundScript;
	public tk2dSprite soundObj;
	
	private bool isObjTapped;
	private Vector3 oldPos;
	
	public tk2dSprite cap;
	public tk2dSprite capCollider;

	/// <summary>
	/// Static, so every cap item shares it: after the first smile from any of them, later drops add
	/// no progress. Each instance's Start clears it again.
	/// </summary>
	static bool isProgressBarUpdated = false;

	void Start () {
		isProgressBarUpdated = false;
		// The home position the item returns to after every release.
		oldPos = transform.position;
		gameControllerScript = gameController.GetComponent<DR_GameControllerScript> ();
		babyMouthScript = babyMouth.GetComponent<DR_BabyMouthScript> ();
		soundScript = soundObj.GetComponent<DR_SoundScript> ();
	}
	

	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			//Work out where the touch hit 
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// The hit is matched to this item by object name, not by reference.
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
			// The 20-pixel lift keeps the item just above the pointer. A depth of 10 puts it 10
			// units in front of the main camera.
			float y = Input.mousePosition.y + 20;
			
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (x, y, 10.0f));
		}
		
		if(Input.GetMouseButtonUp(0))
		{			
			// The drop counts only if the two renderers' world-space bounding boxes overlap on the
			// release frame.
			if(renderer.bounds.Intersects(capCollider.renderer.bounds))
			{
				Debug.Log("Collided With Cap");
				ChangeCap();
				// Invoke finds the method by name, so renaming CallSmileAnim makes this call do
				// nothing.
				Invoke ("CallSmileAnim", 0.5f);
			}
			isObjTapped = false;
			transform.position = oldPos;
		}
	}

	void CallSmileAnim()
	{
		babyMouthScript.PlayMouthAnim ();

		if (!isProgressBarUpdated) {
			isProgressBarUpdated = true;
			gameControllerScript.updateProgressBar(0.2f);
		}

	}

	void ChangeCap()
	{
		cap.renderer.enabled = true;

		// Names cap1 to cap8 select the sprite and the stored image name. Any other name only
		// turns on the cap renderer with its current sprite.
		if(transform.name == "cap1")
		{
			cap.SetSprite("Cap1");
			KeepThisValue.CapImg = "cap-001";
		}
		else if(transform.name == "cap2")
		{
			cap.SetSprite("Cap2");
			KeepThisValue.CapImg = "cap-002";
		}
		else if(transform.name == "cap3")
		{
			cap.SetSprite("Cap3");
			KeepThisValue.CapImg = "cap-003";
		}
		else if(transform.name == "cap4")
		{
			cap.SetSprite("Cap4");
			KeepThisValue.CapImg = "cap-004";
		}
		else if(transform.name == "cap5")
		{
			cap.SetSprite("Cap5");
			KeepThisValue.CapImg = "cap-005";
		}
		else if(transform.name == "cap6")
		{
			cap.SetSprite("Cap6");
			KeepThisValue.CapImg = "cap-006";
		}
		else if(transform.name == "cap7")
		{
			cap.SetSprite("Cap7");
			KeepThisValue.CapImg = "cap-007";
		}
		else if(transform.name == "cap8")
		{
			cap.SetSprite("Cap8");
			KeepThisValue.CapImg = "cap-008";
		}
	}
}
