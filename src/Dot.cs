/*
 * Both mouse handlers pass this object and myIndex to DotTouchStart on the JoinDots component of
 * the object named "Script", found in Start.
 */
using UnityEngine;

public class Dot : MonoBehaviour {
	
	private GameObject controller;	
	
	public int myIndex = 0;
	
	void Start(){
		controller=GameObject.Find("Script");		
	}
	void OnMouseEnter(){
		
		controller.GetComponent<JoinDots>().DotTouchStart(gameObject,myIndex);
		
	}
	
	void OnMouseClick(){
		
		controller.GetComponent<JoinDots>().DotTouchStart(gameObject,myIndex);
		
	}
}
