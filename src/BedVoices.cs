/*
 * Plays bedtime voice lines through one AudioSource after an optional delay, choosing the clip by
 * message type and the baby's gender.
 */
using UnityEngine;
using System.Collections;

public class BedVoices : MonoBehaviour {
	
	public AudioClip[] audioClip; 
	AudioSource fxPlayer;
	
	
	public void SpeakMessage(BedVoiceType type,float delay=0)
	{
		if(fxPlayer==null)
		{
			fxPlayer=GetComponent<AudioSource>();
		}
		
		int whichAudio=WhichAudio(type);
		// WhichAudio returns -1 for unmapped types; any index outside the array logs an error
		// instead of playing.
		if(whichAudio>-1 && whichAudio<audioClip.Length)
		{
			StartCoroutine(Speak(audioClip[whichAudio],delay));
		
		}else{
		
			Debug.LogError("Audio Clip Not Found >> "+type.ToString());
		}
	}
	
	IEnumerator Speak(AudioClip c,float delay)
	{
		yield return new WaitForSeconds(delay);
		// The same source is reused, so a line starting replaces whichever clip was playing.
		fxPlayer.clip=c;
		fxPlayer.Play();
	}
	
	int WhichAudio(BedVoiceType type)
	{
		// Clip layout, male first: Start 0/1, Mobile 2 for both, Teddy 3/4, TuckIn 5/6, Book 7/8,
		// Lamp 9/10. Covering every type needs 11 clips.
		int clipIndex=-1;
		
		switch (type)
		{
		case BedVoiceType.Start:
			clipIndex=BabyChooser.BabyIsMale?0:1;
			break;
		case BedVoiceType.Mobile:
			clipIndex=2;
			break;
		case BedVoiceType.Teddy:
			clipIndex= BabyChooser.BabyIsMale? 3:4;
			break;
		case BedVoiceType.TuckIn:
			clipIndex= BabyChooser.BabyIsMale? 5:6;
			break;
		case BedVoiceType.Book:
			clipIndex= BabyChooser.BabyIsMale? 7:8;
			break;
		case BedVoiceType.Lamp:
			clipIndex= BabyChooser.BabyIsMale? 9:10;
			break;
		}
		return clipIndex;
	}
	
}
