/*
 * Plays one of a set of pointing animations on this object's Animator, chosen by a PointTo value
 * and started after an optional delay. Each animator state name is hashed once into a field.
 * PointAnimation maps the enum case to its hash and starts the PlayAnime coroutine, which waits
 * for the delay and then calls Animator.Play with that hash.
 */
using UnityEngine;
using System.Collections;

public class BigPointBehaviour : MonoBehaviour {

    Animator anim;
    /// <summary>
    /// Animator.StringToHash turns a state name into the int that Animator.Play accepts.
    /// PointTo.Nothing maps to the state named Hide.
    /// </summary>
    int NothingHash = Animator.StringToHash("Hide");
    int MiniHash = Animator.StringToHash("PointMini");
    int ToyHash = Animator.StringToHash("PointToy");
    int BubbleBottleHash = Animator.StringToHash("PointBubbleBottle");
    int SoapBottleHash = Animator.StringToHash("PointSoapBottle");
    int SampooBottleHash = Animator.StringToHash("PointSampooBottle");
    int SpongeHash = Animator.StringToHash("PointSponge");
    int ShowerHash = Animator.StringToHash("PointShower");
    int BearHash = Animator.StringToHash("PointBear");
    int BlanketHash = Animator.StringToHash("PointBlanket");
	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
	}

    /// <summary>
    /// Each call starts its own coroutine, so a later call does not cancel an earlier one that is
    /// still waiting. Pending animations play in the order their delays run out.
    /// </summary>
    public void PointAnimation(PointTo p, float delay = 0)
    {
        switch (p)
        {
            case PointTo.Nothing:
                StartCoroutine(PlayAnime(NothingHash, delay));
                break;
            case PointTo.Mini:
                StartCoroutine(PlayAnime(MiniHash, delay));
                break;
            case PointTo.Toy:
                StartCoroutine(PlayAnime(ToyHash, delay));
                break;
            case PointTo.BubbleBottle:
                StartCoroutine(PlayAnime(BubbleBottleHash, delay));
                break;
            case PointTo.SoapBottle:
                StartCoroutine(PlayAnime(SoapBottleHash, delay));
                break;
            case PointTo.SampooBottle:
                StartCoroutine(PlayAnime(SampooBottleHash, delay));
                break;
            case PointTo.Sponge:
                StartCoroutine(PlayAnime(SpongeHash, delay));
                break;
            case PointTo.Shower:
                StartCoroutine(PlayAnime(ShowerHash, delay));
                break;
            case PointTo.Bear:
                StartCoroutine(PlayAnime(BearHash, delay));
                break;
            case PointTo.Blanket:
                StartCoroutine(PlayAnime(BlanketHash, delay));
                break;
            // A PointTo value without a case here only logs an error and plays nothing.
            default: Debug.LogError("Need New Point > "+p.ToString());
                break;
        }
    }

    IEnumerator PlayAnime(int animHash, float delay)
    {
        yield return new WaitForSeconds(delay);
        anim.Play(animHash);
    }
}
