/*
 * Drag-and-drop for one bowl item. A drop on the bowl shows the bowl body and spoon, cheers the
 * baby, adds progress once and switches to the drink items. Every third missed drag plays the hint
 * and the baby's refusal, hiding the eyes for 1.5 s.
 */
using UnityEngine;

public class BowlItemBehaviourScript : MonoBehaviour {
	
	private DiningRoomScript diningRoomScript;
	public tk2dSprite scriptObj;

	bool isProgressBarUpdated;

	private DiningRoomSoundScript soundScript;
	public tk2dSprite soundObj;

	private DiningRoomBabyScript babyScript;

	private HandTutScript handTutScript;
	public tk2dSprite handTutObj;
	public tk2dSprite baby;

	public tk2dSprite eyes;

	private bool isObjTapped;
	Vector3 oldPos;
	public tk2dSprite bowl;
	public tk2dSprite bowl_Body;
	public tk2dSprite spoon;
	/// <summary>
	/// Starts at the C# default of 0 and counts releases after a drag that missed the bowl.
	/// </summary>
	int noOfDropsMissed;
	// Use this for initialization
	void Start () {
		oldPos = transform.position;
		soundScript = soundObj.GetComponent<DiningRoomSoundScript>();
		diningRoomScript = scriptObj.GetComponent<DiningRoomScript>();
		babyScript = baby.GetComponent<DiningRoomBabyScript>();
		handTutScript = handTutObj.GetComponent<HandTutScript>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if (Physics.Raycast(ray, out hit)){
				if (hit.collider.name == transform.name){
					isObjTapped = true;
						   //start dragging bowl
					soundScript.playTapSfx();
				}
			}
		}

		// While dragging, the item follows the pointer 40 pixels higher, 10 units from the main
		// camera.
		if(isObjTapped){
			float x = Input.mousePosition.x;
			float y = Input.mousePosition.y + 40;
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 10.0f));
		}
		// The bounds test runs before the snap-back below, so it uses the dragged position.
		if(Input.GetMouseButtonUp(0)) {
			// Check if the dragged item touched the bowl
			if(GetComponent<Renderer>().bounds.Intersects(bowl.renderer.bounds)) {
				Debug.Log("Collided With Bowl");
				ChangeBowl();
				 
				Debug.Log("play baby positive anim");
				babyScript.PlayPositiveAnim();
				
				// The flag limits the 0.1 progress gain to the first successful drop.
				if(!isProgressBarUpdated) {
					isProgressBarUpdated = true;
					diningRoomScript.updateProgressBar(0.1f);
				}
				
				Invoke("changeMenu", 1.5f);
			} else {
				// not collided with bowl move hand tut
				if(isObjTapped){
					noOfDropsMissed++;
					// On the third missed drag the count resets to 0, and then the hint, the
					// refusal and the hidden eyes follow.
					if(noOfDropsMissed >= 3){
						noOfDropsMissed = 0;
						handTutScript.playHandTut(new Vector3(-0.8f, -3.4f, 0.0f), new Vector3(0.0f, -1.7f, 0.0f));
						
						babyScript.PlayForbidAnim();
						eyes.renderer.enabled = false;
						Invoke("MakeEyesVisible", 1.5f);
						soundScript.playNegativeVox();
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
	/// Maps bowl1 to bowl8 onto the matching Bowl#W and Spoon# sprites. Any other name still hides
	/// the target and shows the body and spoon with their current sprites.
	/// </summary>
	void ChangeBowl() {
		
		bowl.gameObject.SetActive(false);
		bowl_Body.gameObject.GetComponent<Renderer>().enabled = true;
		spoon.gameObject.GetComponent<Renderer>().enabled = true;
		
		if(transform.name == "bowl1") {
			bowl_Body.SetSprite("Bowl1W");
			spoon.SetSprite("Spoon1");
			 
		} else if (transform.name ==  "bowl2") {
			bowl_Body.SetSprite("Bowl2W");
			spoon.SetSprite("Spoon2");
			 
		} else if (transform.name ==  "bowl3") {
			bowl_Body.SetSprite("Bowl3W");
			spoon.SetSprite("Spoon3");
			 
		} else if (transform.name ==  "bowl4") {
			bowl_Body.SetSprite("Bowl4W");
			spoon.SetSprite("Spoon4");
			 
		} else if (transform.name ==  "bowl5") {
			bowl_Body.SetSprite("Bowl5W");
			spoon.SetSprite("Spoon5");
			 
		} else if (transform.name ==  "bowl6") {
			bowl_Body.SetSprite("Bowl6W");
			spoon.SetSprite("Spoon6");
			 
		} else if (transform.name ==  "bowl7") {
			bowl_Body.SetSprite("Bowl7W");
			spoon.SetSprite("Spoon7");
			 
		} else if (transform.name ==  "bowl8") {
			bowl_Body.SetSprite("Bowl8W");
			spoon.SetSprite("Spoon8");
		}
	}
	 
	
	/// <summary>
	/// Invoked 1.5 s after a good drop. The hint follows 0.5 s later, about 2 s after the drop.
	/// </summary>
	void changeMenu(){
		diningRoomScript.makeDrinkItemsActive();
		
		Invoke("MoveHandTut", 0.5f);
	}
	
	void MoveHandTut(){
		handTutScript.playHandTut(new Vector3(-0.8f, -3.4f, -1.0f), new Vector3(-2.9f, -1.8f, -1.0f));
	}
}
