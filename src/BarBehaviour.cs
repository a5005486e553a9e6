/*
 * Moves a progress bar toward a requested value in small timed steps and shows a glow animation
 * while that value is 0.3 or less. SetBarValue either sets the bar at once or stores TargetVal and
 * starts a repeating UpdateBar timer, which moves the bar 0.005 per tick until it reaches or
 * passes the target.
 */
using UnityEngine;

public class BarBehaviour : MonoBehaviour {

    public tk2dUIProgressBar CurrBar;
    public GameObject BarGlow;
    public float TargetVal = 1f;

    bool TargetValIsBig;

    tk2dSpriteAnimator BarAnimation;

	// Use this for initialization
	void Start () {
        if(BarGlow != null)
        {
            BarAnimation = BarGlow.GetComponent<tk2dSpriteAnimator>();
            BarGlow.SetActive(false);
        }
	}

    public void SetBarValue(float val, bool Now = false)
    {
        if (Now )
        {
            CurrBar.Value = TargetVal = val; return;
        }


        if (BarAnimation != null && val <= 0.3f)
        {
            BarGlow.SetActive(true);
            BarAnimation.Play();
        }
        else if (BarGlow != null)
        {
            BarGlow.SetActive(false);
        }
        TargetVal = val;
        // The direction is fixed once per request. For example, going from 0.8 to 0.5 takes 60
        // ticks of 0.05 s, about 3 seconds.
        TargetValIsBig = CurrBar.Value > TargetVal ? true : false;
        // Stops any earlier UpdateBar timer so that two timers never step the bar at the same
        // time.
        CancelInvoke();
        InvokeRepeating("UpdateBar", 0f, 0.05f);
   
    }

    void UpdateBar()
    {
        if (TargetValIsBig)
        {
            CurrBar.Value -= 0.005f;
            if (CurrBar.Value <= TargetVal) CancelInvoke();
        }
        else
        {
            CurrBar.Value += 0.005f;
            if (CurrBar.Value >= TargetVal) CancelInvoke();
        }
    }
	
}
