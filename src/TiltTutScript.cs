using UnityEngine;

public class TiltTutScript : MonoBehaviour {

	tk2dSpriteAnimator animator;
	
	
	void Start () {
		animator = GetComponent<tk2dSpriteAnimator> ();
	}
	
	
	void Update () {

	}

	/// <summary>
	/// Plays the tilt as authored, without rotating.
	/// </summary>
	public void playTiltAnimCCW()
	{
		animator.Play ("TiltAnim");
	}

	public void playTiltAnimCW()
	{
		// Flipping 180 degrees on Y mirrors the same animation; each call flips it again.
		transform.Rotate(0.0f, 180.0f, 0.0f);
		animator.Play ("TiltAnim");
	}
}
