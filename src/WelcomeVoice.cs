/*
 * Plays Message on this object's AudioSource MessageDelay seconds after Start, 2 s by default.
 */
using UnityEngine;
using System.Collections;

public class WelcomeVoice : MonoBehaviour {

	public AudioClip Message;	
	AudioSource fxPlayer;
	
	public float MessageDelay = 2f;
	
	void Start () {
		fxPlayer =  GetComponent<AudioSource>();
		StartCoroutine(Speak());
	}
	
	IEnumerator Speak(){
		yield return new WaitForSeconds(MessageDelay);
		fxPlayer.clip = Message;
		fxPlayer.Play();
	}
}
