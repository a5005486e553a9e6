/*
 * Replays this object's default sprite animation at random whole-second intervals and reschedules
 * itself after each play.
 */
using UnityEngine;

public class RandomAnimateMe : MonoBehaviour
{
    tk2dSpriteAnimator anim;
    public int MinWaitTime = 2;
    public int MaxWaitTime = 5;

    void Start()
    {
        anim = gameObject.GetComponent<tk2dSpriteAnimator>();
        // Integer Random.Range excludes the maximum, so the defaults 2 and 5 give waits of 2, 3 or
        // 4 seconds.
        int WaitSec = Random.Range(MinWaitTime, MaxWaitTime);
        Invoke("AnimateMe", WaitSec);
    }

    void AnimateMe()
    {
        anim.Play();
        int WaitSec = Random.Range(MinWaitTime, MaxWaitTime);
        Invoke("AnimateMe", WaitSec);
    }
}
