using UnityEngine;

/// <summary>
/// Turns the first rattle's highlight on and off.
/// </summary>
public class Rattle1AnimScript : MonoBehaviour {

	tk2dSpriteAnimator animator;
	// Use this for initialization
	void Start () {
		animator = GetComponent<tk2dSpriteAnimator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void playGlowAnim()
	{
		animator.Play("rattleGlowAnim1");
	}
	public void stopGlowAnim()
	{
		animator.Stop();
	}
}
