/*
 * Shows and hides glow animations kept as child objects, finding each one by matching the child's
 * name to a GlowList value's name.
 */
using UnityEngine;

public class GlowController : MonoBehaviour 
{

	void Start () 
	{
		// Every child starts reset and hidden; each child needs a tk2dSpriteAnimator.
		foreach(Transform child in transform)
		{
			child.gameObject.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame();
            child.gameObject.SetActive(false);
		}
	}
	
	public void TurnGlowOn(GlowList itemName)
	{
		string GlowName=itemName.ToString();
        foreach(Transform child in transform)
        {
            if(child.gameObject.name==GlowName)
            {
                child.gameObject.SetActive(true);
				child.gameObject.GetComponent<tk2dSpriteAnimator>().Play();
                // Only the first child with that name is changed; if none matches, the loop ends
                // and the error is logged.
                return;   
            }

        }
		Debug.LogError("Didnt got the glow requested > "+ itemName);
	}
	
	public void TurnGlowOff(GlowList itemName)
	{
		string GlowName=itemName.ToString();
        foreach(Transform child in transform)
        {
            if(child.gameObject.name==GlowName)
            {
                child.gameObject.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame();
        		child.gameObject.SetActive(false);
                return;   
            }

        }
		Debug.LogError("Didnt got the glow requested > "+ itemName);


	}

}
