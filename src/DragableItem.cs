/*
 * Makes an item draggable while CanPick is set: Update samples the pointer while the button is
 * held, and OnMouseDrag moves the item there at a fixed z of -6. On release the item either plays
 * its animation, whose completion sends it home, or eases back to its start through SmoothMove,
 * and a random clip from audioClip is played. Each press and each new return first stops any
 * running SmoothMove, so only one moves the item.
 */
using UnityEngine;
using System.Collections;

public class DragableItem : MonoBehaviour 
{
		public bool CanPick;
	
		public bool BackToOrigin;
		public bool AnimatWhileDrag;
        public tk2dSpriteAnimator ItemAnimationClip;
        public AudioClip[] audioClip;

        Vector3 OldPosition;
        Vector2 NewPosition;
        AudioSource fxPlayer;
        float x, y;
        bool mouseDown;
		public float smooth = 2.0f;

	// Use this for initialization
	void Start ()
		{
			OldPosition = transform.position;
            fxPlayer = GetComponent<AudioSource>();
            if (ItemAnimationClip != null)
			{
				// Completion of any clip on this animator calls HandleAnimationEvent, which starts
				// the return only if BackToOrigin is set and the item isn't held.
				ItemAnimationClip.AnimationCompleted = HandleAnimationEvent;
			}			
		}
	
	// Update is called once per frame
	void Update () 
		{
			if (CanPick && mouseDown)
				{				
					x = Input.mousePosition.x;
					y = Input.mousePosition.y;	
				}					
		}
	
		void OnMouseDrag()
			{						
					if (CanPick)
						{
								// The pointer sample is converted at depth 0 from the camera, and
								// the resulting z is replaced by -6.
								NewPosition = Camera.main.ScreenToWorldPoint(new Vector2(x,y));	
								transform.position = new Vector3 (NewPosition.x, NewPosition.y, -6f);	
								
						}					
			}
				
		void OnMouseDown()
			{                
                mouseDown = true;
				// Stopping coroutines here halts a return in progress, so a grabbed item doesn't
				// keep sliding home.
				StopAllCoroutines();
				if (!AnimatWhileDrag)
					{
						if (ItemAnimationClip != null)
							{
								ItemAnimationClip.StopAndResetFrame();
							}
						else
							{
								// Without an animator, the return is queued two seconds after the
								// press.
								Invoke("BringBackToOrigin", 2f );	
							}
					}
                fxPlayer.Stop(); 
			}

        void OnMouseUp()
			{											
					mouseDown = false;
					StopAllCoroutines();
					if (ItemAnimationClip != null)
						{
							ItemAnimationClip.Play();
						}					
					// Held past the two seconds, the item began its return while held; it goes
					// back from where it is released.
					else if (!AnimatWhileDrag && !IsInvoking("BringBackToOrigin"))
						{
							BringBackToOrigin();
						}
                    // Random.Range with ints excludes its upper bound, so each index from 0 to
                    // Length - 1 can be chosen.
                    if (audioClip.Length>0)
                    {
                        var randomVoice = Random.Range(0, audioClip.Length);
                        fxPlayer.clip = audioClip[randomVoice];
                        fxPlayer.Play(); 
                    }
			}
		
		void BringBackToOrigin()
			{
				if (BackToOrigin)
					{
						StopAllCoroutines();
						StartCoroutine( SmoothMove() );		
					}
			}
	
		void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) 
			{				
				if (BackToOrigin && !mouseDown)
				{
						StopAllCoroutines();
						StartCoroutine( SmoothMove() );			
				}							
			}
	
		IEnumerator SmoothMove()
			{
				// If the item is still held, the move waits one frame before starting.
				if (mouseDown)
				yield return null;
				Vector3 TargetPos = new Vector3(OldPosition.x,OldPosition.y, transform.position.z);
				while (Vector3.Distance(transform.position , TargetPos ) > 0.01f)
					{
						// Each frame covers smooth * deltaTime of the remaining distance: at 60
						// fps with smooth 2, that is about 3.3 percent, so the item slows as it
						// nears home and stops once within 0.01.
						transform.position = Vector3.Lerp(transform.position, TargetPos, smooth * Time.deltaTime);
						yield return null;
					}
				// The final snap also restores the starting z, which the loop kept at the current
				// value.
				transform.position = OldPosition;
			}
}
