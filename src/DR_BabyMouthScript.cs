/*
 * When another script calls PlayMouthAnim, the mouth plays the smile animation together with one
 * of three positive clips, picked at random, on its own AudioSource.
 */
using UnityEngine;

public class DR_BabyMouthScript : MonoBehaviour {

	tk2dSpriteAnimator mouthAnimator;
	private AudioSource fxPlayer;
	
	public AudioClip positiveClip1;
	public AudioClip positiveClip2;
	public AudioClip positiveClip3;

	void Start () {
		mouthAnimator = GetComponent<tk2dSpriteAnimator> ();
		fxPlayer = GetComponent<AudioSource> ();
	}
	

	void Update () {
	}

	public void PlayMouthAnim()
	{

		// With int arguments the upper bound is excluded, so the result is 1, 2 or 3, one per
		// clip.
		int randomAnim = Random.Range (1, 4);

		if (randomAnim == 1) {
			fxPlayer.clip = positiveClip1;
		}
		else if (randomAnim == 2) {
			fxPlayer.clip = positiveClip2;
		}
		else {
			fxPlayer.clip = positiveClip3;
		}
		fxPlayer.Play ();

		mouthAnimator.Play ("SmileAnim");
	}
}
