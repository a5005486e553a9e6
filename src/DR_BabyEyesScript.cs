/*
 * Replays the sprite's eye animation on a repeating timer driven by frame time.
 */
using UnityEngine;

public class DR_BabyEyesScript : MonoBehaviour {

	tk2dSpriteAnimator eyeAnimator;
	/// <summary>
	/// Starting at 300 of the 400 threshold, the first play comes after about 1.7 seconds, then one
	/// every 6.7 seconds.
	/// </summary>
	float count = 300;
	
	void Start () {
		eyeAnimator = GetComponent<tk2dSpriteAnimator> ();
	}
	

	void Update () {
		count = count + (60*Time.deltaTime);
		if(count >= 400)
		{
		count = 0;
		PlayEyeAnim();
		}
	}

	public void PlayEyeAnim()
	{
		eyeAnimator.Play ("EyeAnim");
	}
}
