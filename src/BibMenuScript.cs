using UnityEngine;

/// <summary>
/// Drives the bib menu's Animator.
/// </summary>
public class BibMenuScript : MonoBehaviour {
	
	Animator anim;
	
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void MoveBibLeft(){
		// The state is looked up by hash, so the name must match the Animator state exactly.
		anim.Play(Animator.StringToHash("BibMoveLeft"));
	}
}
