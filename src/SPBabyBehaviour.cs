/*
 * Plays the baby's animator states and sound clips for each Emotion. GotClicked chooses the
 * animator state, either always or by chance. AnimeEvent picks a random clip from the matching
 * array and skips it while another clip is still playing.
 */
using UnityEngine;

public class SPBabyBehaviour : MonoBehaviour {	
	
	public AudioClip[] HappyClips;
	public AudioClip[] ClappingClips;
	public AudioClip[] CryingClips;
	public AudioClip[] AngryClips;
	
	
	AudioSource fxPlayer;
	Animator anim;
	
	/// <summary>
	/// The state hashes are computed once per instance, so Play does not hash the string on each
	/// call.
	/// </summary>
	int HappyHash = Animator.StringToHash("Happy");
	int SleepingHash = Animator.StringToHash("Sleeping");
	int CryHash = Animator.StringToHash("Cry");
	
	void Start () {
		anim = GetComponent<Animator>();
		fxPlayer = GetComponent<AudioSource>();
	}
	
	public void GotClicked(Emotion BabyEmotion, bool MustDo){
		if(!MustDo){
			//baby wanna
			int rnd = Random.Range(0,100);
			if(rnd < 60){
				return;
			}
		}
		switch(BabyEmotion)
		{
		case Emotion.Happy:
			anim.Play(HappyHash);
			break;
		case Emotion.Sleeping:
			anim.Play(SleepingHash);
			break;
		case Emotion.Cry:
			anim.Play(CryHash);
			break;
		// GotToy reuses the Happy state.
		case Emotion.GotToy:
			anim.Play(HappyHash);
			break;
		default:
			Debug.LogError("Need BabyPose > "+ BabyEmotion);
			break;
		}
	}
	
	/// <summary>
	/// Called from animation events; Sleeping reuses the crying clips, and an emotion with no case
	/// plays nothing.
	/// </summary>
	public void AnimeEvent(Emotion BabyEmotion){		
		AudioClip[] clips = null;
		switch(BabyEmotion)
		{
		case Emotion.Happy:
		case Emotion.GotToy:
			clips = HappyClips;		
			break;
		case Emotion.Sleeping:
		case Emotion.Cry:
			clips = CryingClips;
			break;
		}
		
		if(clips != null && clips.Length > 0){
			// A clip that is already playing is never cut off, so fast repeated events stay
			// silent.
			if(!fxPlayer.isPlaying){
				int n = Random.Range (0, clips.Length);
				fxPlayer.clip = clips[n];
				fxPlayer.Play();
			}
		}
	}
}
