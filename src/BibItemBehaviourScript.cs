/*
 * Lets the player drag this bib item with mouse or touch and drop it on the bib. A good drop swaps
 * the worn bib sprite, sets the glow script's bibNumber, cheers the baby and moves the room on to
 * the bowl items. Every release snaps the item back to where it started. Start must run before
 * Update because it caches the helper components from the assigned sprites.
 */
using UnityEngine;

public class BibItemBehaviourScript : MonoBehaviour {

	private DiningRoomScript diningRoomScript;
	public tk2dSprite scriptObj;

	bool isProgressBarUpdated;

	private DiningRoomBabyScript babyScript;
	public tk2dSprite baby;

	private HandTutScript handTutScript;
	public tk2dSprite handTutObj;

	private BibGlowBehaviourScript bibGlowScript;
	public tk2dSprite bibGlow;

	private DiningRoomSoundScript soundScript;
	public tk2dSprite soundObj;

	public tk2dSprite eyes;

	private bool isObjTapped;
	Vector3 oldPos;
	/// <summary>
	/// Counts releases that came after a drag but missed the bib; it goes 1, 2, 3 and then resets
	/// to 0 as the hint plays.
	/// </summary>
	int noOfDropsMissed;
	// Use this for initialization
	void Start () {
		noOfDropsMissed = 0;
		oldPos = transform.position;
		diningRoomScript = scriptObj.GetComponent<DiningRoomScript>();
		babyScript = baby.GetComponent<DiningRoomBabyScript>();
		handTutScript = handTutObj.GetComponent<HandTutScript>();
		bibGlowScript = bibGlow.GetComponent<BibGlowBehaviourScript>();
		soundScript = soundObj.GetComponent<DiningRoomSoundScript>();
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if (Physics.Raycast(ray, out hit)){
				if (hit.collider.name == transform.name){
					isObjTapped = true;
						   //start dragging bib
					soundScript.playTapSfx();
				}
			}
		}

		if(isObjTapped){
			float x = Input.mousePosition.x;
			// The item is drawn 40 pixels above the pointer, 10 units in front of the main camera;
			// for example, pointer (300,200) becomes screen point (300,240,10).
			float y = Input.mousePosition.y + 40;
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 10.0f));
		}
		// The hit test runs before the snap-back further down, so it compares the renderer bounds
		// at the dragged position with the bib's bounds.
		if(Input.GetMouseButtonUp(0)) {
			// Check if the dragged item touched the bib
			if(GetComponent<Renderer>().bounds.Intersects(bib.renderer.bounds)) {
				Debug.Log("Collided With Bib");
				ChangeBib();
				
				if(!isProgressBarUpdated) {
					isProgressBarUpdated = true;
					diningRoomScript.updateProgressBar(0.1f);
				}
				
				Debug.Log("play baby positive anim");
				babyScript.PlayPositiveAnim();
				// changeMenu runs 1.5 s later, after the positive animation, and then schedules
				// MoveHandTut 2.5 s after that, about 4 s after the drop.
				Invoke("changeMenu", 1.5f);
			} else {
				// not collided with bib move hand tut
				if(isObjTapped){
					noOfDropsMissed++;
					if(noOfDropsMissed >= 3){
						noOfDropsMissed = 0;
						handTutScript.playHandTut(new Vector3(-0.8f, -3.4f, 0.0f), new Vector3(0.0f, -0.8f, 0.0f));
						
						babyScript.PlayForbidAnim();
						eyes.renderer.enabled = false;
						Invoke("MakeEyesVisible", 1.5f);
					}
				}
			}
			isObjTapped = false;
			transform.position = oldPos;
		}
	}
	
	void MakeEyesVisible() {
		eyes.renderer.enabled = true;
		baby.SetSprite("Baby_F1");
	}

	/// <summary>
	/// Maps the names bib1 to bib8 onto the sprites bib1W to bib8W and the bibNumber values 1 to 8.
	/// Any other name still hides the target and shows the body with its current sprite.
	/// </summary>
	void ChangeBib() {
		
		bib.gameObject.SetActive(false);
		bib_Body.gameObject.GetComponent<Renderer>().enabled = true;
		
		
		if(transform.name == "bib1") {
			bib_Body.SetSprite("bib1W");
			bibGlowScript.bibNumber = 1;
		} else if (transform.name ==  "bib2") {
			bib_Body.SetSprite("bib2W");
			bibGlowScript.bibNumber = 2;
		} else if (transform.name ==  "bib3") {
			bib_Body.SetSprite("bib3W");
			bibGlowScript.bibNumber = 3;
		} else if (transform.name ==  "bib4") {
			bib_Body.SetSprite("bib4W");
			bibGlowScript.bibNumber = 4;
		} else if (transform.name ==  "bib5") {
			bib_Body.SetSprite("bib5W");
			bibGlowScript.bibNumber = 5;
		} else if (transform.name ==  "bib6") {
			bib_Body.SetSprite("bib6W");
			bibGlowScript.bibNumber = 6;
		} else if (transform.name ==  "bib7") {
			bib_Body.SetSprite("bib7W");
			bibGlowScript.bibNumber = 7;
		} else if (transform.name ==  "bib8") {
			bib_Body.SetSprite("bib8W");
			bibGlowScript.bibNumber = 8;
		}
	}
	
	void CallStorePopUp() {
		popStore.gameObject.SetActive(true);
	}
	
	void changeMenu(){
		diningRoomScript.makeBowlItemsActive();
		
		Invoke("MoveHandTut", 2.5f);
	}

	void MoveHandTut(){
		handTutScript.playHandTut(new Vector3(-0.8f, -3.4f, 0.0f), new Vector3(0.0f, -1.7f, 0.0f));
	}
	public tk2dSprite bib;
	public tk2dSprite bib_Body;
	public GameObject popStore;
}
