/*
 * Switches a foam or dirt sprite's Animator to the state matching a FoamType. State-name hashes
 * are computed once per instance, and the Animator is fetched on the first call. Each string must
 * match an Animator state name exactly; Dart, for one, maps to the state "Drat".
 */
using UnityEngine;

public class BodyFoamControl : MonoBehaviour
{
    private Animator anim;
    private int HeadHash = Animator.StringToHash("HeadBubbleStart");
    private int BodyHash = Animator.StringToHash("BodyBubbleStart");
    private int WetHash = Animator.StringToHash("Wet");
    private int DartHash = Animator.StringToHash("Drat");
    private int SmuggedHash = Animator.StringToHash("DratWashWay");
    private int CleadHash = Animator.StringToHash("Clean");

    public void SwitchToMotion(FoamType Foam)
    {
        if (anim == null)
        {
            anim = GetComponent<Animator>();
        }
        switch (Foam)
        {
            case FoamType.Head:
                anim.Play(HeadHash);
                break;
            case FoamType.Body:
                anim.Play(BodyHash);
                break;
            case FoamType.Wet:
                anim.Play(WetHash);
                break;
            case FoamType.Smugged:
                anim.Play(SmuggedHash);
                break;
            case FoamType.Dart:
                anim.Play(DartHash);
                break;
            case FoamType.Clean:
                anim.Play(CleadHash);
                break;
            default:
                // Reached only for a FoamType value with no case above; it logs and leaves the
                // animation unchanged.
                Debug.LogError("Need BabyPose > " + Foam.ToString());
                break;
        }
    }
}
