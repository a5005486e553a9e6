/*
 * Handles one drink choice in the drink menu, which is dragged onto the cup. Tapping it plays a
 * tap sound and starts a drag that holds it 40 pixels above the pointer. On release it always
 * returns to its start position. If it overlaps cpCup at release, the cup body shows the matching
 * Cup sprite, every menu closes, the baby plays a positive animation, progress rises by 0.1 once,
 * and 1.5 seconds later the bowl moves and its glow and the food voice line start. Otherwise, a
 * release after a drag counts as a miss, and every third miss brings a hand hint, a forbid
 * animation and a negative voice line.
 */
using UnityEngine;

public class DrinkItemBehaviourScript : MonoBehaviour {

	private DiningRoomScript diningRoomScript;
    public tk2dSprite scriptObj;

    /// <summary>
    /// Lets this item add progress only once.
    /// </summary>
    private bool isProgressBarUpdated;
    private DiningRoomSoundScript soundScript;
    public tk2dSprite soundObj;

    private DiningRoomBabyScript babyScript;

    private BowlGlowBehaviourScript bowlGlowScript;

    private HandTutScript handTutScript;
    public tk2dSprite handTutObj;

    public tk2dSprite baby,eyes;
	public tk2dSprite bowl,bowlGlow;
	
    private bool isObjTapped;
    private Vector3 oldPos;

	public tk2dSprite cpCup,cpCupBody;

    /// <summary>
    /// Misses since the last hint; reset to 0 when the hint plays.
    /// </summary>
    private int noOfDropsMissed;
	// Use this for initialization
	void Start () {

        noOfDropsMissed = 0;
		oldPos = transform.position;
		soundScript = soundObj.GetComponent<DiningRoomSoundScript>();
		diningRoomScript = scriptObj.GetComponent<DiningRoomScript>();
        babyScript = baby.GetComponent<DiningRoomBabyScript>();
        bowlGlowScript = bowlGlow.GetComponent<BowlGlowBehaviourScript>();

        handTutScript = handTutObj.GetComponent<HandTutScript>();
		soundScript = soundObj.GetComponent<DiningRoomSoundScript>();

	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
            RaycastHit objectHit;

            if (Physics.Raycast(ray, out objectHit)){
                //check if the object clicked is this one or not
                if (objectHit.collider.name == this.transform.name)
                {
                    // The tap sound plays on press, before any movement.
                    isObjTapped = true;
                    soundScript.playTapSfx();
                }
            }
		}

		if(isObjTapped){

			Vector3 newToPos = Input.mousePosition;
            newToPos.x = Input.mousePosition.x;
			newToPos.y = Input.mousePosition.y+40f;
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(newToPos.x,newToPos.y,10));
		}

		if(Input.GetMouseButtonUp(0)){
            // This overlap test does not check isObjTapped, so any release counts while this item
            // already overlaps the cup.
            if(this.renderer.bounds.Intersects(cpCup.renderer.bounds) ){
				 Debug.Log ("Collided With cpCup");

				ChangeCup();
				// Closing the menus stops Left and Right paging while the chosen drink is shown.
				diningRoomScript.makeNoItemsActive();

				Debug.Log ("play baby positive anim");
				babyScript.PlayPositiveAnim();
				if(!isProgressBarUpdated){
				isProgressBarUpdated = true;
				diningRoomScript.updateProgressBar(0.1f);}

				// playBowlGlowAnimation is found by name and runs 1.5 seconds later.
				Invoke("playBowlGlowAnimation",1.5f);

            }
            else if (isObjTapped){
				noOfDropsMissed += 1;

                if(noOfDropsMissed>=3){
                    noOfDropsMissed = 0;
                    
                    handTutScript.playHandTut(new Vector3(-0.8f, -3.4f, 0), new Vector3(-2.9f, -1.8f, 0));
					babyScript.PlayForbidAnim();
					// The eyes stay hidden for 1.5 seconds while the forbid animation plays;
					// MakeEyesVisible then restores them and sets the baby sprite to Baby_F1.
					eyes.renderer.enabled =false;
					Invoke("MakeEyesVisible",1.5f);
					soundScript.playNegativeVox();
                }

            }
            isObjTapped = false;
            // Every release returns the item to oldPos, including after a successful drop, so only
            // the cup body shows the choice.
            transform.position = oldPos;
        }

	}

	void MakeEyesVisible(){
		eyes.renderer.enabled = true;
		baby.SetSprite("Baby_F1");
	}

    void ChangeCup(){
    	cpCupBody.gameObject.renderer.enabled = true;
    	// Object names drink1 to drink8 map to sprites Cup1 to Cup8. Any other name leaves the
    	// sprite unchanged, although the renderer is still enabled above.
    	if(transform.name == "drink1"){
			cpCupBody.SetSprite("Cup1");
            
        }else if(transform.name == "drink2"){
			cpCupBody.SetSprite("Cup2");
            
        }else if(transform.name == "drink3"){
            cpCupBody.SetSprite("Cup3");
            
        }else if(transform.name == "drink4"){
            cpCupBody.SetSprite("Cup4");
            
        }else if(transform.name == "drink5"){
            cpCupBody.SetSprite("Cup5");
            
        }else if(transform.name == "drink6"){
            cpCupBody.SetSprite("Cup6");
            
        }else if(transform.name == "drink7"){
            cpCupBody.SetSprite("Cup7");
            
        }else if(transform.name == "drink8"){
            cpCupBody.SetSprite("Cup8");
            
        }
    }

    void playBowlGlowAnimation(){
        // Moves the bowl to a fixed spot before its glow and the food voice line start.
        bowl.transform.position = new Vector3(10f, 1f, 1f);
        bowlGlowScript.playBowlGlowAnimBGB();
        soundScript.playFoodVox();
    }

}
