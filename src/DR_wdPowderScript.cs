/*
 * Runs the powder step: the bottle moves only after playAnim has started its glow, and released
 * over the face collider it locks at a fixed spot while the tilt tutorial plays. Tilting the
 * device left then plays the puff animation and sound and fades a full-screen powder overlay in
 * and out. After 0.8 seconds, ResetPowder puts the bottle back and animates the mouth. The first
 * time only, it also advances the progress bar by 0.2, starts the onesie glow and schedules the
 * onesie voice.
 */
using UnityEngine;

public class DR_wdPowderScript : MonoBehaviour {
	
	DR_GameControllerScript gameControllerScript;
	public tk2dSprite gameController;
	
	bool isProgressBarUpdated;
	
	DR_wdOnesieScript wdOnsieScript;
	public tk2dSprite wdOnesie;
	
	DR_BabyMouthScript babyMouthScript;
	public tk2dSprite babyMouth;
	
	DR_SoundScript soundScript;
	public tk2dSprite soundObj;
	
	TiltTutScript tiltScript;
	public tk2dSprite tiltObj;
	
	tk2dSpriteAnimator animator;
	
	bool isObjTapped;
	Vector3 oldPos;
	public tk2dSprite faceCollider;
	public tk2dSprite powderOnScreen;
	
	bool isGlownOnce;
	bool isBottlePlaced;
	
	float fadeValue;
	// Use this for initialization
	void Start () {
		isProgressBarUpdated = false;
		animator = GetComponent<tk2dSpriteAnimator>();
		gameControllerScript = gameController.GetComponent<DR_GameControllerScript>();
		wdOnsieScript = wdOnesie.GetComponent<DR_wdOnesieScript>();
		babyMouthScript = babyMouth.GetComponent<DR_BabyMouthScript>();
		soundScript = soundObj.GetComponent<DR_SoundScript>();
		tiltScript = tiltObj.GetComponent<TiltTutScript>();
		
		oldPos = transform.position;
		
		// fadeValue starts at 0, so the overlay begins fully transparent.
		powderOnScreen.color = new Color(1f,1f,1f,fadeValue);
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
					if(isBottlePlaced == false)
					{
						isObjTapped = true;
						soundScript.playTapSfx();
					}
				}
			}
		}
		
		Vector3 tilt = Vector3.zero;
        tilt.x = Input.acceleration.x;
		if(tilt.x < -0.33f)
		{
			if(isBottlePlaced)
			{
				// Clearing the flag at once keeps the puff from restarting on later frames while
				// the device stays tilted.
				isBottlePlaced = false;
				soundScript.playPowderPuffSfx();
				animator.Play("powderAnim");
				
				// The fill starts 0.2 seconds after the tilt and runs about 60 times a second; at
				// 0.02 per call, about 50 calls (roughly 0.83 seconds) reach full opacity.
				InvokeRepeating("FillScreenWithPowder",0.2f,0.0167f);
				Invoke("ResetPowder",0.8f);
			}
		}
		
		if(isObjTapped)
		{
			// Before the glow starts, a press still plays the tap sound but the bottle stays where
			// it is.
			if(isGlownOnce)
			{
				float x = Input.mousePosition.x;
				float y = Input.mousePosition.y + 20;
				transform.position = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 10f));
			}
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			if(renderer.bounds.Intersects(faceCollider.renderer.bounds))
			{
				Debug.Log ("Collided With Face");
				if(isBottlePlaced == false)
				{
					isBottlePlaced = true;
					
					animator.Stop();
					transform.position = new Vector3(1f,1f,1f);
					
					tiltScript.playTiltAnimCCW();
				}
			}
			else
			{
				if(isBottlePlaced == false)
				{
					transform.position = oldPos;
				}
			}
			
			isObjTapped = false;
		}
		
	}
	
	public void playAnim()
	{
		if(isGlownOnce == false)
		{
			
			isGlownOnce = true;
			animator.Play("powderGlowAnim");
			
		}
	}
	
	void FillScreenWithPowder()
	{
		if(fadeValue < 1)
		{
			fadeValue += 0.02f;
		}
		else
		{
			// Once the overlay is opaque, filling stops and fading takes over 0.2 seconds later;
			// at 0.01 per call, it needs about 100 calls (roughly 1.7 seconds) to clear.
			CancelInvoke("FillScreenWithPowder");
			InvokeRepeating("FadeOutPowderOnScreen",0.2f,0.0167f);
		}
		
		powderOnScreen.color = new Color(1f,1f,1f,fadeValue);
		
	}
	
	void FadeOutPowderOnScreen()
	{
		if(fadeValue > 0)
		{
			fadeValue -= 0.01f;
		}
		else
		{
			CancelInvoke("FadeOutPowderOnScreen");
		}
		
		powderOnScreen.color = new Color(1f,1f,1f,fadeValue);
	}
	
	void ResetPowder()
	{
		animator.Play("powderNormAnim");
		transform.position = oldPos;
		
		babyMouthScript.PlayMouthAnim();
		
		// Later puffs still animate the mouth but skip the progress, glow and voice.
		if(isProgressBarUpdated == false)
		{
			isProgressBarUpdated = true;
			gameControllerScript.updateProgressBar(0.2f);
			wdOnsieScript.playAnim();
			Invoke("playVox", 2.5f);
		}
	}
	
	void playVox()
	{
		soundScript.playOnesieVox();
	}
}
