/*
 * Turns one swipe over this object into a sound and a move. Touch is used on Android and iPhone,
 * and the left mouse button elsewhere. An object named "Turtle" slides between its start position
 * and Target with right and left swipes. An object named "Plane" climbs to Target on up, returns
 * on down, and on left flies to Target2, jumps to Target3 and glides home. ShowHelp shows a help
 * animation the first time, and after that only by chance.
 */
using UnityEngine;
using System.Collections;

public class SwapableItem : MonoBehaviour {
	
	public float smooth = 2.0f;
	public tk2dSpriteAnimator clip;
	public tk2dSpriteAnimator helpClip;
	public AudioClip[] audioClip;
	public Transform Target;
	public Transform Target2;
	public Transform Target3;
	
	AudioSource fxPlayer;
	
	Vector3 OldPosition;
	
	bool swiping = false;
    /// <summary>
    /// swiping marks that the first moving frame has already stored the start point, and eventSent
    /// allows one Swiped call per drag until the movement stops.
    /// </summary>
    bool eventSent = false;
	
	/// <summary>
	/// findSwipeDirection updates only the pair for the dominant axis, so flags from an earlier
	/// swipe on the other axis stay set.
	/// </summary>
	bool Up=false;
	bool Down=false;
	bool Left=false;
	bool Right=false;
	
	bool isMobile=false;
	Vector2 lastPosition = Vector2.zero;
	
	bool isHelpShown=false;
	bool isHelpShowing=false;
	
	// Use this for initialization
	void Start () {
		// The home position; the Plane and Turtle moves compare against it by exact equality.
		OldPosition = transform.position;
		fxPlayer = GetComponent<AudioSource>();
		
		helpClip.gameObject.SetActive(false);
		isHelpShown = false;
		
		
		RuntimePlatform platform = Application.platform;
 	    if (platform == RuntimePlatform.Android ||
        	platform == RuntimePlatform.IPhonePlayer){
			isMobile=true;		
 	    }
	}
	
	public void ShowHelp(){
		if(!isHelpShown){
			isHelpShown=true;
			isHelpShowing = true;
			helpClip.gameObject.SetActive(true);
			helpClip.Play();
			Invoke("HidePointer", 1.5f);
		}else{		
			// A repeat hint shows only when no hint is running and the object is at home, with a
			// 20% chance (values 0..19 of 0..99).
			if(!isHelpShowing && transform.position == OldPosition){
				int rnd = Random.Range(0,100);
				if(rnd < 20){
					isHelpShowing = true;
					helpClip.gameObject.SetActive(true);
					helpClip.Play();
					Invoke("HidePointer", 1.5f);
				}
			}
		}
		
	}
	public void HidePointer(){
		// CancelInvoke clears every pending Invoke on this component, including the HidePointer
		// call from ShowHelp.
		CancelInvoke();
		isHelpShowing=false;
		helpClip.gameObject.SetActive(false);
		helpClip.Stop();
	}
	
	// Update is called once per frame
	void Update () {
		if(isMobile){
			if(Input.touchCount>0){
				// A touch with zero delta counts as a pause, and it resets the state so the next
				// movement starts a new swipe.
				if(Input.GetTouch(0).deltaPosition.sqrMagnitude != 0) {
	                if(swiping == false) {
	                    swiping = true;
	                    lastPosition = Input.GetTouch(0).position;
	                    return;
	                } else if(eventSent == false) {
	                    findSwipeDirection(Input.GetTouch(0).position);
						Swiped();
	                    eventSent = true;
	                }
	                lastPosition = Input.GetTouch(0).position;
	            }
	            else {
	                swiping = false;
	                eventSent = false; 
	            }
			}
		}else{
			if(Input.GetMouseButton(0)){
				// After the event fires, lastPosition follows the mouse, so a still mouse gives a
				// zero delta and resets the drag.
				if(FindMouseMoveDelta().sqrMagnitude != 0f) {
	                if(swiping == false) {
	                    swiping = true;
	                    lastPosition = Input.mousePosition;                   
	                    return;
	                } else if(eventSent == false) {
	                    findSwipeDirection(Input.mousePosition);
	                    eventSent = true;
						Swiped();
	                } else{
	                    lastPosition = Input.mousePosition;
	                }
	            }
	            else {
	                swiping = false;
	                eventSent = false;
	            }
			}
		}
	}
	
	Vector2 FindMouseMoveDelta() {
        return (Vector2)Input.mousePosition - lastPosition;
    }
    void findSwipeDirection(Vector2 pos) {
        Vector2 swipeVector = pos - lastPosition;

        // For example, a vector of (30, -10) has |x| > |y|, so Right becomes true and Left false,
        // while Up and Down stay as they were.
        if (Mathf.Abs(swipeVector.x) > Mathf.Abs(swipeVector.y)) {
            Right = swipeVector.x > 0 ? true : false;
            Left = !Right;
        }
        else {
            Up = swipeVector.y > 0 ? true : false;
            Down = !Up;
        }
    }
	
	bool checkTouch(Vector3 pos){
		// This uses 3D physics, so a 3D collider is needed, and a hit counts whenever the object
		// hit has the same name.
		Ray ray = Camera.main.ScreenPointToRay(pos);
        RaycastHit hit;
        if(Physics.Raycast(ray, out hit))
        {
			if (hit.transform.gameObject.name == transform.gameObject.name) {
				return true;
			}
        }
		return false;
	}
	
	void FaceSwipeDiration(){
		int currX=-1;
		int currY=-1;
		if(Up){
			currY=1;
		}
		if(Right){
			currX=1;
		}
		
		// Each axis is mirrored to -1 unless Up or Right is set.
		transform.localScale = new Vector3(currX,currY,1);
	}	
	
	void Swiped(){
		if(isMobile){
			if(!checkTouch(Input.GetTouch(0).position)){
				return;
			}
		}else{
			if(!checkTouch(Input.mousePosition)){
				return;
			}
		}
		
		// Stops any move in progress so that the new swipe starts from the current position.
		StopAllCoroutines();
		
		if(audioClip.Length > 0){
			int i = Random.Range(0, audioClip.Length);
			fxPlayer.clip = audioClip[i];
			fxPlayer.Play();
		}
		if (transform.name == "Turtle"){
			StartCoroutine(SmoothMove());
		}
		if (transform.name == "Plane"){
			StartCoroutine(SmoothMoveP());
		}
	}
	
	IEnumerator SmoothMoveP(){
		Vector3 targetPos = Vector3.zero;
		HidePointer();
		// Home and away are judged by exact position equality, which holds because every move ends
		// by snapping to its target.
		if(transform.position != OldPosition && Down){
			targetPos = OldPosition;
			clip.Play();
			
		}else if(transform.position == OldPosition && Up){
			targetPos = Target.transform.position;
			clip.Play();
			
			// start rotor sound
			
			fxPlayer.volume = 1;
			fxPlayer.loop= false;
			// The Plane needs at least three clips: 0 for rotor start, 1 for the flying loop and 2
			// for the fly-off.
			fxPlayer.clip = audioClip[0];
			fxPlayer.Play();
			
		}else if(transform.position != OldPosition && Left){
			clip.StopAndResetFrame();
			StartCoroutine(Fly());
		}
		// A zero target means no move was chosen. Each frame Lerp covers smooth*2*deltaTime of the
		// remaining gap; at smooth 2 and 60 fps that is about 6.7%. Within 0.01 it snaps to the
		// target.
		if(targetPos != Vector3.zero){
			while(Vector3.Distance(transform.position, targetPos) >0.01f){
				transform.position = Vector3.Lerp(transform.position, targetPos, smooth*2 * Time.deltaTime);
				yield return null;
			}
			transform.position = targetPos;
			if(targetPos == OldPosition){
				clip.StopAndResetFrame();
				
				// stop rotor
				fxPlayer.volume = 0;
				fxPlayer.loop= false;
				fxPlayer.Stop();
				
			}else{
				// start flying
				fxPlayer.volume = 1;
				fxPlayer.loop= true;
				fxPlayer.clip = audioClip[1];
				fxPlayer.Play();
			}			
		}
	}
	IEnumerator Fly(){
		Vector3 targetPos = Target2.position;		
		fxPlayer.volume = 1;
		fxPlayer.loop= false;
		fxPlayer.clip = audioClip[2];
		fxPlayer.Play();
		
		while(Vector3.Distance(transform.position, targetPos) >0.01f){
			transform.position = Vector3.Lerp(transform.position, targetPos, smooth * Time.deltaTime);
			yield return null;
		}
		// Arriving at Target2 teleports the plane to Target3, and it then glides back to
		// OldPosition with clip 2 replayed.
		transform.position = Target3.position;
		targetPos = OldPosition;
		fxPlayer.Play();
		while(Vector3.Distance(transform.position, targetPos) >0.01f){
			transform.position = Vector3.Lerp(transform.position, targetPos, smooth * Time.deltaTime);
			yield return null;
		}
		transform.position = OldPosition;
	}
	
	IEnumerator SmoothMove(){
		Vector3 targetPos = Vector3.zero;
		HidePointer();	
		if(transform.position != OldPosition && Left){
			targetPos = OldPosition;
		}else if(transform.position == OldPosition && Right){
			targetPos = Target.transform.position;
		}
		if(targetPos != Vector3.zero){
			while(Vector3.Distance(transform.position, targetPos) >0.01f){
				transform.position = Vector3.Lerp(transform.position, targetPos, smooth * Time.deltaTime);
				yield return null;
			}
			// The Turtle's animation and a random sound start only after it arrives.
			transform.position = targetPos;
			clip.Play();
			if(audioClip.Length > 0){
				int i = Random.Range(0, audioClip.Length);
				fxPlayer.clip = audioClip[i];
				fxPlayer.Play();
			}
		}
	}	
}
