/*
 * Handles a tap on the bowl while it glows. On a release over the bowl, it stops and hides the
 * glow, activates the food items, moves the bowl to a fixed spot and schedules the hand tutorial.
 * isBowlGlowing is set by BowlGlowBehaviourScript.playBowlGlowAnimBGB.
 */
using UnityEngine;

public class BowlBehaviourScript : MonoBehaviour {
	
	private HandTutScript handTutScript;
	private DiningRoomScript diningRoomScript;
	private BowlGlowBehaviourScript bowlGlowScript;
	private DiningRoomSoundScript soundScript;
	
	public tk2dSprite soundObj;
	
	public tk2dSprite handTutObj;
	
	public tk2dSprite scriptObj;
	public tk2dSprite bowl;
	public tk2dSprite bowlGlow;
	
	public bool isBowlGlowing;
	
	// Use this for initialization
	void Start () {
		handTutScript = handTutObj.GetComponent<HandTutScript>();
		diningRoomScript = scriptObj.GetComponent<DiningRoomScript>();
		bowlGlowScript = bowlGlow.GetComponent<BowlGlowBehaviourScript>();
		soundScript = soundObj.GetComponent<DiningRoomSoundScript>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonUp(0)) {
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if (Physics.Raycast(ray, out hit)){
				if (hit.collider.name == transform.name){
					//Tapped on bowl, hide bowlglow and move bowl
					
					if(isBowlGlowing){
						soundScript.playTapSfx();
						 stopBowlGlowAnim();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Clearing isBowlGlowing first means later taps on the bowl do nothing until the glow is
	/// played again.
	/// </summary>
	public void stopBowlGlowAnim(){
		Debug.Log("bowl Tapped");
		isBowlGlowing = false;
		bowlGlowScript.stopBowlGlowAnimBGB();
		Invoke("MoveHandTut", 0.5f);
		
		diningRoomScript.makeFoodItemsActive();
		
		bowl.transform.position = new Vector3(0.0f, -1.0f, 0.0f);
		
	}
	
	/// <summary>
	/// Runs 0.5 s after the tap.
	/// </summary>
	void MoveHandTut(){
		handTutScript.playHandTut(new Vector3(-0.8f, -3.4f, 0.0f), new Vector3(0.0f, -1.7f, 0.0f));
	}
	
}
