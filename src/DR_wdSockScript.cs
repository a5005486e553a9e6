/*
 * Turns the sock item into a button. Once playAnim has started its glow, a pointer release whose
 * raycast hits a collider with this object's name activates the sock items in the game controller
 * and stops the glow. It also plays the tap sound and shows the hand tutorial after half a second.
 */
using UnityEngine;

public class DR_wdSockScript : MonoBehaviour {

	DR_GameControllerScript gameControllerScript;
	public tk2dSprite gameController;
	
	DR_SoundScript soundScript;
	public tk2dSprite soundObj;
	
	HandTutScript handTutScript;
	public tk2dSprite handTutObj;	
	
	bool isGlownOnce;
	tk2dSpriteAnimator animator;
	// Use this for initialization
	void Start () {
		
		animator = GetComponent<tk2dSpriteAnimator>();
		gameControllerScript = gameController.GetComponent<DR_GameControllerScript>();
		handTutScript = handTutObj.GetComponent<HandTutScript>();
		soundScript = soundObj.GetComponent<DR_SoundScript>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonUp(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
				// Taps are ignored until the glow has been started, because isGlownOnce is set
				// only in playAnim.
				if(hit.collider.name == transform.name && isGlownOnce == true)
				{
					gameControllerScript.makeSockItemsActive();
					animator.Stop();
					Invoke("MoveHandTut",0.5f);
					soundScript.playTapSfx();
				}
			}
		}
	}
	
	public void playAnim()
	{
		// Only the first call plays the glow; repeated calls are ignored.
		if(isGlownOnce == false)
		{
			isGlownOnce = true;
			animator.Play("wdSocksAnim");
			
		}
	}
	
	void MoveHandTut()
	{
		handTutScript.playHandTut(new Vector3(-3.3f,-0.5f,3.8f),new Vector3(0,-3f,3.8f));
	}
}
