/*
 * In Awake, starts the named clip on each direct child's sprite animator at a random frame from 0
 * to TotalFrame minus one, so the children do not animate in step.
 */
using UnityEngine;

public class RandomAnimate : MonoBehaviour {
    public int TotalFrame = 10;
    public string ClipName = "Star";

	void Awake () {
        tk2dSpriteAnimator anim;
        foreach (Transform child in this.transform)
        {  
            anim = child.gameObject.GetComponent<tk2dSpriteAnimator>();
            anim.PlayFromFrame(ClipName,
                   Random.Range(0, TotalFrame));
        }
	}
}
