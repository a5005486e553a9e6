/*
 * Plays the brush's scrub sound unless it is already playing, and tells each BadThing the brush
 * enters to fade by one step.
 */
using UnityEngine;

public class Brush : MonoBehaviour {

	AudioSource fxPlayer;
	
	void Start() {
		fxPlayer = GetComponent <AudioSource>();
	}
	void OnTriggerStay (Collider other) {

	}
	void OnTriggerExit(Collider other) {
		
	}
	void OnTriggerEnter(Collider other) {
	
		if(!fxPlayer.isPlaying)
			fxPlayer.Play();

		// Touching an object with no BadThing throws here, and the exception is only logged.
		try {
			other.gameObject.GetComponent <BadThing>().IGotYourMessage();
		} catch(System.Exception e) {
			Debug.LogError(e.ToString());
		}
	}
}
