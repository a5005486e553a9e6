/*
 * Plays the splat when food is thrown and flags it for the napkin to wipe. playFoodThroughAnim
 * sets isDirtOnScreen, which NapkinBehaviourScript reads to allow wiping and clears when the wipe
 * is done. It also stops both rattle glows and, after 1 s, starts a rub guide over the splat.
 */
using UnityEngine;

public class FoodThroughScript : MonoBehaviour {

	private HandTutScript handTutScript;
	public tk2dSprite handTutObj;

	private DiningRoomSoundScript soundScript;
	public tk2dSprite soundObj;

	private Rattle1AnimScript rattle1Script;
	public tk2dSprite rattle1;

	private Rattle2AnimScript rattle2Script;
	public tk2dSprite rattle2;

	public bool isDirtOnScreen;

	private tk2dSpriteAnimator foodThroughAnimator;
	// Use this for initialization
	void Start () {
		handTutScript = handTutObj.GetComponent<HandTutScript>();
		foodThroughAnimator = GetComponent<tk2dSpriteAnimator>();
		soundScript = soundObj.GetComponent<DiningRoomSoundScript>();
		rattle1Script = rattle1.GetComponent<Rattle1AnimScript>();
		rattle2Script = rattle2.GetComponent<Rattle2AnimScript>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void playFoodThroughAnim()
	{
		isDirtOnScreen = true;

		foodThroughAnimator.Play("SplitAnim");
		soundScript.playFoodThroughSfx();
		
		rattle1Script.stopGlowAnim();
		rattle2Script.stopGlowAnim();



		Invoke("PlayHandTut",1f);

	}
	void PlayHandTut()
	{
		// The rub guide goes from the first point to the second and then back.
		handTutScript.playHandTutRub(new Vector3(-0.75f,-0.25f,-1),new Vector3(0.75f,0.25f,-1));
	}

}
