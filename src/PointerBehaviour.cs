/*
 * Shows an animated hand sprite 0.6 units up and right of a given object, in front at z -10, and
 * hides it on a timer. isPointing follows whether the renderer is on.
 */
using UnityEngine;

public class PointerBehaviour : MonoBehaviour {

    public tk2dSpriteAnimator HandPointer;
    public bool isPointing;

	// Use this for initialization
	void Start () {
        HandPointer = GetComponent<tk2dSpriteAnimator>(); 
        HidePointer();
        isPointing = false;
	}

    public void PointToThis(GameObject PointTo)
    {
        HandPointer.renderer.enabled = isPointing = true;
        var pos = PointTo.transform.position;
        pos.x += 0.6f;
        pos.y += 0.6f;
        pos.z = -10;
        HandPointer.transform.position = pos;
        HandPointer.Play();
        // The pointer hides 3 seconds after the latest call.
        CancelInvoke("HidePointer");
        Invoke("HidePointer", 3f);
    }

    public void HidePointer()
    {
        HandPointer.renderer.enabled = isPointing = false;
        HandPointer.Stop();
    }
}
