/*
 * Handles the cream bottle: pressed on, it follows the pointer, and released over the onesie
 * collider it locks in place while the counter-clockwise tilt tutorial plays. Tilting the device
 * left while the bottle is locked plays the drop animation and the squelch sound. Then, 0.8
 * seconds later, ResetCream returns the bottle, shows the cream at full opacity and sets the
 * napkin's isCreamOnBody so wiping can begin, before starting the rub tutorial.
 */
using UnityEngine;

public class DR_wdCreamScript : MonoBehaviour {
	
	HandTutScript handTutScript;
	public tk2dSprite handTutObj;	
	
	DR_SoundScript soundScript;
	public tk2dSprite soundObj;
	
	DR_napkinScript drNapkingScript;
	public tk2dSprite drNapkin;
	
	TiltTutScript tiltScript;
	public tk2dSprite tiltObj;
	
	tk2dSpriteAnimator animator;
	
	bool isObjTapped;
	Vector3 oldPos;
	
	public tk2dSprite onesieCollider;
	public tk2dSprite creamOnBody;
	
	bool isGlownOnce;
	bool isBottlePlaced;
	
	public GameObject popStore;
	
	// Use this for initialization
	void Start () {
		
		animator = GetComponent<tk2dSpriteAnimator>();
		handTutScript = handTutObj.GetComponent<HandTutScript>();
		drNapkingScript = drNapkin.GetComponent<DR_napkinScript>();
		soundScript = soundObj.GetComponent<DR_SoundScript>();
		tiltScript = tiltObj.GetComponent<TiltTutScript>();
		
		oldPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
				if(hit.collider.name == transform.name)
				{
					// A locked bottle can't be picked up again until a tilt releases it.
					if(isBottlePlaced == false)
					{
						isObjTapped = true;
						soundScript.playTapSfx();
					}
				}
			}
		}
		
		if(isObjTapped)
		{
			float x = Input.mousePosition.x;
			float y = Input.mousePosition.y + 20;
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 10f));
		}
		
		Vector3 tilt = Vector3.zero;
        tilt.x = Input.acceleration.x;
		// The device counts as tilted left past -0.33 on the accelerometer's x axis. Clearing
		// isBottlePlaced at once keeps the drop from firing again on later frames while the device
		// stays tilted.
		if(tilt.x < -0.33f)
		{
			if(isBottlePlaced)
			{
				isBottlePlaced = false;
				animator.Play("creamDropAnim");
				Invoke("ResetCream",0.8f);
				soundScript.playSquelchSfx();
			}
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			
			// Placement is tested by overlap of the two renderers' bounds at the moment of
			// release.
			if(renderer.bounds.Intersects(onesieCollider.renderer.bounds))
			{
				Debug.Log ("Collided With Onesie Collider");
				if(isBottlePlaced == false)
				{
					isBottlePlaced = true;
					
					animator.Stop();
					transform.position = new Vector3(0.65f,0f,1f);
					tiltScript.playTiltAnimCCW();
				}
			}
			else
			{				
				// An unplaced bottle dropped elsewhere returns to its start; a placed one keeps
				// its fixed spot.
				if(isBottlePlaced == false)
				{
					transform.position = oldPos;
				}
			}
			
			isObjTapped = false;
		}
		
	}
	
	void CallStorePopUp()
	{
		popStore.gameObject.SetActive(true);
	}
	
	public void playAnim()
	{
		if(isGlownOnce == false)
		{

			isGlownOnce = true;
			animator.Play("creamGlowAnim");
			
		}
	}
	
	void ResetCream()
	{
		animator.Play("creamNormAnim");
		transform.position = oldPos;
		creamOnBody.renderer.enabled = true;
		creamOnBody.SetSprite("CreamOnBody1");
		creamOnBody.color = new Color(1f,1f,1f,1f);
		// The napkin checks this flag on each press, so wiping becomes possible only from here on.
		drNapkingScript.isCreamOnBody = true;
		
		Invoke("MoveHandTut",0.5f);
	}
	
	void MoveHandTut()
	{
		handTutScript.playHandTutRub(new Vector3(-0.75f,-0.25f,3.8f),new Vector3(0.75f,0.25f,3.8f));
	}
}
