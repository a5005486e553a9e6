/*
 * Drives a page-turn animation and passes on its completion. StartEffect plays the Left or Right
 * animator state for a PageMode. AnimeEvent sends ChangePage to SendMessageTarget, so the target
 * changes page only after the turn has played.
 */
using UnityEngine;

public class PageControll : MonoBehaviour
{
    Animator anim;
    int LeftHash = Animator.StringToHash("Left");
    int RightHash = Animator.StringToHash("Right");
    public GameObject SendMessageTarget;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void StartEffect(PageMode page)
    {
        switch(page)
        {
            case PageMode.TurnLeft:
                anim.Play(LeftHash);
                break;
            case PageMode.TurnRight:
                anim.Play(RightHash);
                break;
        }

    }

    /// <summary>
    /// Both directions send the same ChangePage message, and any other PageMode value sends
    /// nothing.
    /// </summary>
    public void AnimeEvent(PageMode page)
    {
        switch(page)
        {
            case PageMode.TurnLeft:
                SendMessageTarget.SendMessage("ChangePage");
                break;
            case PageMode.TurnRight:
                SendMessageTarget.SendMessage("ChangePage");
                break;
        }
    }
    
}
