/*
 * Fades a dirt sprite by one step each time it is hit and marks it Died when it is gone. Objects
 * named Germs do not fade visibly; once their alpha drops below 0.2 they play a pop animation and
 * a sound instead.
 */
using UnityEngine;

public class BadThing : MonoBehaviour {

	tk2dSprite Body;
	tk2dSpriteAnimator BodyPop;
	float CurrentAlpha;
	const float Alphaadjust = 0.05f;
	AudioSource fxPlayer;
	bool GotAnime;
	public bool Died;

	void Start () {
		Body = GetComponent <tk2dSprite>();
		fxPlayer = GetComponent<AudioSource>();
		Died = false;
		CurrentAlpha = 1;

		GotAnime = (name == "Germs")? true : false;
		if(GotAnime)
			BodyPop = GetComponent <tk2dSpriteAnimator>();
	}	
	public void IGotYourMessage () { //Got message

		if(Died)
			return;

	  	CurrentAlpha -= Alphaadjust;
		
		if(!GotAnime) {
			// Alpha starts at 1 and drops by 0.05 per hit, so the sprite hides around the 19th or
			// 20th hit, once alpha falls under 0.05.
			if(CurrentAlpha < Alphaadjust) {
				Died = true;
				Body.renderer.enabled = false;
			} else
				ManageAlpha();
		} else {
			// For germs, alpha reaches below 0.2 after roughly 16 or 17 hits.
			if(CurrentAlpha < 0.2f && BodyPop != null && !Died) {
				BodyPop.Play();
				Died = true;

				if(fxPlayer != null)
					fxPlayer.Play();
			}
		}	
	}

	void ManageAlpha() {
		Color holder = Body.color;
		holder.a = CurrentAlpha;
		Body.color = holder;
	}
}
