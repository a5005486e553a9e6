/*
 * Opens the fridge on tap: a press whose ray hits a collider named like this object plays the
 * FrzAnim animation and the door sound.
 */
using UnityEngine;

public class FridgeBehaviourScript : MonoBehaviour {

	private tk2dSpriteAnimator animator;
	private DiningRoomSoundScript soundScript;
	public tk2dSprite soundObj;
	// Use this for initialization
	void Start () {
		soundScript = soundObj.GetComponent<DiningRoomSoundScript>();
		animator = GetComponent<tk2dSpriteAnimator>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
			RaycastHit hit;
			if (Physics.Raycast(ray ,out hit))
			{
				if (hit.collider.name == this.transform.name)
				{
					animator.Play("FrzAnim");
					soundScript.playOpenDoorSfx();
				}
			}
		}
	}

}
