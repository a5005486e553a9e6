/*
 * Handles the cup that is dragged to the baby's face and then tipped by tilting the device. A tap
 * on its collider starts a drag that keeps the cup 40 pixels above the pointer. On release, the
 * cup is placed at the face if it overlaps babyFace while isDrinkActive is set; otherwise it snaps
 * back, and every third miss shows the hand hint. Once placed, tilting past +0.33 on the
 * accelerometer's x axis plays the drink animation and sound and adds 0.1 to progress once.
 * MoveBackDrink resets the cup 1.5 seconds later.
 */
using UnityEngine;

public class DrinkBehaviourScript : MonoBehaviour {

	private DiningRoomScript diningRoomScript;
    public tk2dSprite scriptObj;

    /// <summary>
    /// Ensures this cup adds progress only once, however many times it is drunk from.
    /// </summary>
    private bool isProgressBarUpdated;
    private DiningRoomSoundScript soundScript;
    public tk2dSprite soundObj;

    private DiningRoomBabyScript babyScript;
    public tk2dSprite baby;
	
    private HandTutScript handTutScript;
    public tk2dSprite handTutObj;
	
    private BibGlowBehaviourScript bibGlowScript;
	public tk2dSprite bibGlow;

    private TiltTutScript tiltScript;
    public tk2dSprite tiltObj;
	
    private bool isObjTapped;
    /// <summary>
    /// The position the cup returns to on a failed drop; updated whenever the cup is placed or
    /// reset.
    /// </summary>
    private Vector3 oldPos;

	public tk2dSprite babyFace;

    /// <summary>
    /// Counts drags that ended away from the face; reset to 0 when the hint plays.
    /// </summary>
    private int noOfDropsMissed;
    /// <summary>
    /// True while the cup sits at the face. It blocks new drags and enables the tilt check.
    /// </summary>
    private bool isObjPlaced;
    /// <summary>
    /// Keeps the tilt check from firing again until MoveBackDrink clears it.
    /// </summary>
    private bool isDrinking;
    /// <summary>
    /// Public and set from outside; MoveBackDrink clears it after each drink.
    /// </summary>
    public bool isDrinkActive;

	// Use this for initialization
	void Start () {

		oldPos = transform.position;
		diningRoomScript = scriptObj.GetComponent<DiningRoomScript>();
        babyScript = baby.GetComponent<DiningRoomBabyScript>();
		handTutScript = handTutObj.GetComponent<HandTutScript>();
		bibGlowScript = bibGlow.GetComponent<BibGlowBehaviourScript>();
		soundScript = soundObj.GetComponent<DiningRoomSoundScript>();
        tiltScript = tiltObj.GetComponent<TiltTutScript>();

	}
	
	// Update is called once per frame
	void Update () {
		
		// The ray test compares collider names, so any object sharing this one's name would also
		// start a drag.
		if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
            RaycastHit objectHit;

            if (Physics.Raycast(ray, out objectHit)){
                //check if the object clicked is this one or not
                if (objectHit.collider.name == this.transform.name)
                {
                    // Once the cup is placed, no drag starts, so it stays at the face until
                    // MoveBackDrink runs.
                    if (!isObjPlaced){
                        isObjTapped = true;
                    }
                    
                }
            }
		}

        Vector3 dir = Vector3.zero;

        // Only the x axis is read; y and z stay zero.
        dir.x = Input.acceleration.x;

        if (dir.x > 0.33f && !isDrinking && isObjPlaced)
        {

            isDrinking = true;
            // A 300-degree turn around z equals -60 and shows the cup tipped. MoveBackDrink later
            // adds 60, bringing it to 360, which is upright again.
            transform.Rotate (0, 0, 300);

            babyScript.PlayDrinkAnim();

            // MoveBackDrink is found by name and runs 1.5 seconds later.
            Invoke("MoveBackDrink", 1.5f);

            soundScript.playDrinkSfx();

            if(!isProgressBarUpdated){
                isProgressBarUpdated = true;

                diningRoomScript.updateProgressBar(0.1f);
            }
        }

		if(isObjTapped){

			Vector3 newToPos = Input.mousePosition;
            newToPos.x = Input.mousePosition.x;
			// The cup sits 40 pixels above the pointer, and z 10 is the distance from the camera
			// at which the screen point becomes a world point.
			newToPos.y = Input.mousePosition.y + 40f;
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(newToPos.x,newToPos.y,10));}

		if (Input.GetMouseButtonUp (0)) {

			// A drop counts only after a drag and while isDrinkActive is set. When it is false, the
			// cup snaps back as a miss.
			if(isObjTapped && this.renderer.bounds.Intersects(babyFace.renderer.bounds) && isDrinkActive ){
				Debug.Log ("Collided With Baby Face");

                isObjPlaced = true;
                // Snaps the cup to a fixed local spot at the face and records it in oldPos, so any
                // release while placed leaves it there.
                transform.localPosition = new Vector3(2f, 1.8f, 5.5f);
                oldPos = transform.position;

                tiltScript.playTiltAnimCW();

            }
            else{
                transform.position = oldPos;

                if(isObjTapped){
                    noOfDropsMissed += 1;

                    // Example: the third miss shows the hint and resets the count, so the sixth
                    // miss shows it again.
                    if(noOfDropsMissed>=3){
                        noOfDropsMissed = 0;
                        handTutScript.playHandTut(new Vector3(-2.75f, -1.7f, 0), new Vector3(-0f, 0.15f, 0));
                    }
                }
            }
            isObjTapped = false;
		}

	}

    private void MoveBackDrink()
    {


        // Returns the cup to its starting local spot. Clearing isDrinkActive below stops it being
        // placed again until something outside sets that flag.
        transform.localPosition = new Vector3(0f, 0f, 5f);
        transform.Rotate(0, 0, 60);
        isObjPlaced = false;
        isDrinking = false;
        oldPos = transform.position;
        isDrinkActive = false;

        // Follows up with the bib glow, a circular hand hint and the wipe tutorial voice line.
        bibGlowScript.playBibGlowAnim();

		handTutScript.playHandTutCircular(new Vector3(0, 0.5f, -1.0f), 0.4f);
		soundScript.playWipeVox();

    }
}
