/*
 * Floats a bubble up from its starting local position with a sideways sine sway, and pops it with
 * a sound and an animation once it rises past local y 3. FlyIt restarts it, and BubbleControll
 * uses Poped to find free bubbles.
 */
using UnityEngine;

public class BubbleBehaviour : MonoBehaviour {
	private float MotionGravity=1;
	/// <summary>
	/// Starts true so a bubble that has never flown counts as free.
	/// </summary>
	bool _Poped=true;
	public bool Poped{get{return _Poped;}}
	private float _motionAngle;
	
	Vector3 _originalPos;
	tk2dSpriteAnimator anim;
	AudioSource fxPlayer;
	void Start()
	{
		_originalPos=transform.localPosition;
		
		anim=this.gameObject.GetComponent<tk2dSpriteAnimator>();
		// When the pop clip ends, the bubble is hidden.
		anim.AnimationCompleted=BubblePopped;
		
		HideBubble();	
		
		fxPlayer = GetComponent<AudioSource>();
		
	}
	
	void BubblePopped(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		HideBubble();
	}
	
	void HideBubble()
	{       
        anim.gameObject.SetActive(false);
	}
	
	private Vector3 GetBubbleMotion(float motionSpeed, float motionWidth, float motionGravity)
    {
        // motionSpeed is in degrees added per physics step; at 3.5 one full sway takes about 103
        // steps.
        this._motionAngle += Mathf.Deg2Rad * motionSpeed;
        return new Vector3(Mathf.Sin(this._motionAngle) * motionWidth, motionGravity, 0f);
    }

	public void FlyIt()
	{
		gameObject.SetActive(true);
		transform.localPosition=_originalPos;
        float bubbleScale=Random.Range(0.5f,1.5f);
        // Smaller bubbles rise faster: scale 0.5 gives 1.5 units per second, and scale 1.5 gives
        // 0.5.
        MotionGravity=2-bubbleScale;
        transform.localScale=new Vector3(bubbleScale,bubbleScale,1);
		anim.gameObject.SetActive(true);
		anim.StopAndResetFrame();
		_Poped=false;
	}
	
	public void PopIt()
	{
		_Poped=true;
		fxPlayer.Play();
		anim.Play();
	}
	
	void FixedUpdate()
	{
		if(_Poped)return;
		
		Vector3 bubbleVec=GetBubbleMotion(3.5f,20,MotionGravity);
		
		// X is rebuilt from the original x every step, so the sway is an offset and does not
		// drift; with a 0.02 s step it swings about ±0.4 (20 × 0.02). Y keeps adding up.
		Vector3 pos=new Vector3(_originalPos.x,transform.localPosition.y,0);
		transform.localPosition=pos + bubbleVec*Time.deltaTime;
		
		if(transform.localPosition.y>3)
		{
			PopIt();
		}
	}
}
