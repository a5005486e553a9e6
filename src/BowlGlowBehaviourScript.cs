/*
 * Plays or stops the bowl glow animation. Playing sets the bowl's isBowlGlowing flag, and stopping
 * also deactivates this glow object.
 */
using UnityEngine;

public class BowlGlowBehaviourScript : MonoBehaviour {
	
	private BowlBehaviourScript bowlScript;
	public tk2dSprite bowl;
	
	private tk2dSpriteAnimator bowlAnimator;
	
	// Use this for initialization
	void Start () {
		bowlScript = bowl.GetComponent<BowlBehaviourScript>();
		bowlAnimator = GetComponent<tk2dSpriteAnimator>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void playBowlGlowAnimBGB(){
		bowlAnimator.Play("bowlGlow");
		bowlScript.isBowlGlowing = true;
	}
	
	public void stopBowlGlowAnimBGB(){
		bowlAnimator.Stop();
		gameObject.SetActive(false);
	}
}
