/*
 * Plays narration clips by BathVoiceType. A type maps to an index into audioClip, and several
 * types pick a boy or girl variant from BabyChooser.BabyIsMale. The clip then plays on this
 * object's AudioSource after an optional delay, run as a coroutine. All messages share the one
 * source, so a message that starts playing replaces whatever clip was on it.
 */
using UnityEngine;
using System.Collections;

public class BathVoices : MonoBehaviour
{
    public AudioClip[] audioClip;

    /// <summary>
    /// Fetched on the first SpeakMessage rather than in Awake.
    /// </summary>
    private AudioSource fxPlayer;
    
    public void SpeakMessage(BathVoiceType type , float delay = 0)
    {
        if (fxPlayer == null)
        {
            fxPlayer = GetComponent<AudioSource>();
        }
        int clipId = WhichAudio(type);
        // Example: an unmapped type returns -1, and an index past the array's end is caught too;
        // both log an error and play nothing.
        if (clipId > -1 && clipId < audioClip.Length)
        {
            StartCoroutine(Speak(audioClip[clipId], delay));
        }
        else
        {
            Debug.LogError("Audio Clip Not Found >> " + type.ToString());
        }
    }

    //delayed speech
    private IEnumerator Speak(AudioClip c , float delay)
    {
        yield return new WaitForSeconds(delay);
        // Each call has its own coroutine but shares fxPlayer, so a delayed message swaps the clip
        // when its wait ends.
        fxPlayer.clip = c;
        fxPlayer.Play();
    }

    //Turn The Id in Clip Number
    private int WhichAudio(BathVoiceType type)
    {
        int clipId = -1;
        switch (type)
        {
            case BathVoiceType.Start:
                // Example: Start uses clip 0 for a boy and 1 for a girl.
                clipId = (BabyChooser.BabyIsMale) ? 0 : 1;
                break;
            case BathVoiceType.HotAndCold:
                clipId = 2;
                break;
            case BathVoiceType.Bubble:
                clipId = 3;
                break;
            case BathVoiceType.Shop:
                clipId = (BabyChooser.BabyIsMale) ? 4 : 5;
                break;
            case BathVoiceType.Shampoo:
                clipId = 6;
                break;
            case BathVoiceType.Wipe:
                clipId = 7;
                break;
            case BathVoiceType.Towl:
                clipId = (BabyChooser.BabyIsMale) ? 8 : 9;
                break;
            case BathVoiceType.Tooth:
                clipId = (BabyChooser.BabyIsMale) ? 10 : 11;
                break;
            case BathVoiceType.Done:
                clipId = (BabyChooser.BabyIsMale) ? 12 : 13;
                break;
            case BathVoiceType.Rinse:
                clipId = (BabyChooser.BabyIsMale) ? 14 : 15;
                break;
            default:
                break;
        }
        return clipId;
    }
}
