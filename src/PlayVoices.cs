/*
 * Plays a recorded voice line for a requested message type on the AudioSource attached to this
 * object. SpeakMessage maps the type to a slot in audioClip through WhichAudio, then a coroutine
 * waits the delay before loading and playing it; fxPlayer is set only in Start, so calls must
 * follow it.
 */
using UnityEngine;
using System.Collections;

public class PlayVoices : MonoBehaviour {

    public AudioClip[] audioClip;
    private AudioSource fxPlayer;

    void Start()
    {
        fxPlayer = GetComponent<AudioSource>();
    }

    public void SpeakMessage(PlayVoiceType type, float delay = 0)
    {
        int i = WhichAudio(type);
        // A type with no case stays -1, and a slot past the end of audioClip fails too, so both
        // log instead of throwing.
        if(i > -1 && i < audioClip.Length)
        {
            StartCoroutine(Speak(audioClip[i], delay));
        }
        else
        {
            Debug.LogError("Audio Clip Not Found >> " + type.ToString());
        }
    }

    IEnumerator Speak(AudioClip c, float delay)
    {
        yield return new WaitForSeconds(delay);
        // Reassigning the clip cuts off whatever this one source was playing, so overlapping
        // requests replace each other.
        fxPlayer.clip = c;
        fxPlayer.Play();
    }

    int WhichAudio(PlayVoiceType type)
    {
        int i = -1;
        int[] arr = null;

        switch (type)
        {
            case PlayVoiceType.Start:
                i = (BabyChooser.BabyIsMale) ? 0 : 1;
                break;
            case PlayVoiceType.PointToys:
                i = 2;
                break;
            case PlayVoiceType.Ready:
                i = 4;
                break;
            case PlayVoiceType.PointMiniGames:
                i = 3;
                break;
            case PlayVoiceType.PickOther:
                i = 5;
                break;
            case PlayVoiceType.PickToy:
                arr = new int[] { 6, 7 };
                // Integer Random.Range excludes the upper bound, so each listed slot is equally
                // likely.
                i = arr[Random.Range(0, arr.Length)];
                break;
            case PlayVoiceType.PickGame:
                i = 8;
                break;
            case PlayVoiceType.GoodJob:
                arr = new int[] { 7, 9, 10, 11, 12, 13 };
                i = arr[Random.Range(0, arr.Length)];
                break;
        }
        return i;
    }

}
