using UnityEngine;

public class TiltTutScript : MonoBehaviour {

	tk2dSpriteAnimator animator;
	
	
	void Start () {
		animator = GetComponent<tk2dSpriteAnimator> ();
	}
	
	
	void Update () {

	}

	/// <summary>
	/// Plays the tilt as authored, undoing the mirroring of playTiltAnimCW.
	/// </summary>
	public void playTiltAnimCCW()
	{
		transform.rotation = Quaternion.identity;
		animator.Play ("TiltAnim");
	}

	public void playTiltAnimCW()
	{
		// Turned 180 degrees on Y, the same animation plays mirrored.
		transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
		animator.Play ("TiltAnim");
	}
}
