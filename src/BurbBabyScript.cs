using UnityEngine;

/// <summary>
/// Tilt detector; three burps detected from the accelerometer finish the meal and show the pop-up.
/// </summary>
public class BurbBabyScript : MonoBehaviour {
	
	private DiningRoomSoundScript soundScript;
	public tk2dSprite soundObj;
	private DiningRoomScript diningRoomScript;
	public tk2dSprite scriptObj;
	
	bool isProgressBarUpdated;
	bool isBabyBurping;
	
	Vector3 acclr = Vector3.zero;
	/// <summary>
	/// Frames read at start before detection begins.
	/// </summary>
	int count;
	int burpCount;
	
	public GameObject popUp;
	tk2dSpriteAnimator burbAnimator;
	
	public ParticleSystem particle;
	// Use this for initialization
	void Start () {
		count = 0;
		burbAnimator = GetComponent<tk2dSpriteAnimator>();
		diningRoomScript = scriptObj.GetComponent<DiningRoomScript>();
		soundScript = soundObj.GetComponent<DiningRoomSoundScript>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonUp(0)) {
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if (Physics.Raycast(ray, out hit)){
				if (hit.collider.name == transform.name){
				}
			}
		}
		
		
		//count code to avoid the accelerometer error at start
		if(count < 50){
			count++;
			acclr = Input.acceleration;
		} else {
			// code for burbing anim detection
			if(acclr.z - Input.acceleration.z > 0.1 && !isProgressBarUpdated && !isBabyBurping){
				// active burping flag
				isBabyBurping = true;
				// Blocks further burps for 2 s so one tilt counts once.
				Invoke("MakeBurpingFlagActive", 2.0f);
				// to stop any multiple input read
				
				// play burp animation
				burbAnimator.Play("BurbAnim");
				burpCount++;
				
				// Burps one and two play the short sound; the third plays the long one and ends
				// the meal.
				if(burpCount < 3){
					// play regular burp sfx
					soundScript.playBurpSfx();
				} else {
					// play long burp and gameover sfx
					soundScript.playBurpLongSfx();
					
						// then call the gameover anim
					Invoke("CallGameOverAnim", 1.2f);
					
					// update the progress bar
					isProgressBarUpdated = true;
					diningRoomScript.updateProgressBar(0.1f);
				} 
			}
			// Stored every frame so the next comparison is against the previous frame.
			acclr = Input.acceleration;
		}
	}
	
	void MakeBurpingFlagActive(){
		isBabyBurping = false;
	}
	
	void CallGameOverAnim() {
				KeepThisValue.Played_Eat = true;
		Debug.Log("Game over anim");
		particle.Play();
		// The pop-up appears 4 s after the celebration, 5.2 s after the third burp.
		Invoke("MakePopUpAppeared", 4.0f);
				   //call the lady clapping sfx
		soundScript.playDaDaSfx();
	}
	
	void MakePopUpAppeared(){
		popUp.gameObject.SetActive(true);
		soundScript.playCongratsVox();
	}
}
