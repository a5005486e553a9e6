using UnityEngine;

/// <summary>
/// Plays the tilt hint animation.
/// </summary>
public class BurpTutScript : MonoBehaviour {
	
	tk2dSpriteAnimator animator;
	
	// Use this for initialization
	void Start () {
		animator = GetComponent<tk2dSpriteAnimator>();
	}
	
	// Update is called once per frame
	void Update () {
		 
	}
	
	public void playBurpTutAnimCCW(){
		animator.Play("BurpTutAnim");
	}
}
