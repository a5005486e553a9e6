/*
 * Plays the bib glow chosen by bibNumber and marks the bib as draggable; stopping the glow hides
 * this object.
 */
using UnityEngine;

public class BibGlowBehaviourScript : MonoBehaviour
{
	private BibBehaviourScript bibScript;
	public tk2dSprite bib;
	private tk2dSpriteAnimator animator;
	public int bibNumber = 1;
	
	void Start ()
	{
		// Start resets bibNumber to 1, overriding the Inspector value, so another glow needs it
		// set after Start.
		bibNumber = 1;
		bibScript = bib.GetComponent<BibBehaviourScript>();
		animator = GetComponent<tk2dSpriteAnimator>();
	}
	
	void Update ()
	{
		
	}
	
	public void playBibGlowAnim()
	{	
		bibScript.isBibGlowing = true;
		if(bibNumber == 1)
		{
			animator.Play("bibGlow1");
		}
		else if(bibNumber == 2)
		{
			animator.Play("bibGlow2");
		}
		else if(bibNumber == 3)
		{
			animator.Play("bibGlow3");
		}
		else if(bibNumber == 4)
		{
			animator.Play("bibGlow4");

		}
		else if(bibNumber == 5)
		{
			animator.Play("bibGlow5");
		}
		else if(bibNumber == 6)
		{
			animator.Play("bibGlow6");
		}
		else if(bibNumber == 7)
		{
			animator.Play("bibGlow7");
		}
		else
		{
			animator.Play("bibGlow8");
		}
	}
	
	public void stopBibGlowAnim()
	{
		animator.Stop();
		this.gameObject.SetActive(false);
	}
}
