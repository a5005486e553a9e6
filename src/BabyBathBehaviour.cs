/*
 * Drives a baby's bath reactions. SwitchToMotion picks an Animator state for a BathEmotion, and
 * AnimeEvent plays a random voice clip that matches the emotion. currentHash holds the state to
 * return to after the short NoNo animation, which BacktoPrvAnime replays one second later. Start
 * must run first, because both methods use the cached Animator and AudioSource.
 */
using UnityEngine;

public class BabyBathBehaviour : MonoBehaviour {

	int currentHash;
	
	int IdelHash = Animator.StringToHash("IdelAnimation");
	int HotHash = Animator.StringToHash("HotAnimation");
	int ColdHash = Animator.StringToHash("ColdAnimation");
	int HappyHash = Animator.StringToHash("HappyAnimation");
	int NoHash = Animator.StringToHash("NoNoAnim");
	
	AudioSource fxPlayer;
	Animator anim;

	public AudioClip[] HappyClips;
	public AudioClip[] CryingClips;

	void Start () {
		anim = GetComponent <Animator>();
		
		fxPlayer = GetComponent <AudioSource>();
		currentHash = IdelHash;
	}

	public void SwitchToMotion (BathEmotion BabyEmotion, bool MustDo) {

		// Unless MustDo is set, a roll of 0–99 that comes in below 60 skips the change, so about
		// 40% of optional requests take effect.
		if(!MustDo) {
			int randVal = Random.Range (0, 100);
			
			if(randVal < 60)
				return;
		}
	
		
		switch(BabyEmotion) {
		case BathEmotion.Idel:
			currentHash = IdelHash;
			anim.Play(IdelHash);
			break;
		case BathEmotion.Hot:
			currentHash = HotHash;
			anim.Play(HotHash);
			break;
		case BathEmotion.Cold:
			currentHash = ColdHash;
			anim.Play(ColdHash);
			break;
		// Happy plays its own animation but stores the idle state as the one to return to.
		case BathEmotion.Happy:
			currentHash = IdelHash;
			anim.Play(HappyHash);
			break;
		// NoNo leaves currentHash unchanged, so the invoked BacktoPrvAnime resumes whatever was
		// playing before.
		case BathEmotion.NoNo:
			anim.Play(NoHash);
			Invoke ("BacktoPrvAnime", 1f); 
			break;
		default:
			Debug.LogError("Need BabyPose > " + BabyEmotion.ToString());
			break;
		}
	}
	void BacktoPrvAnime() {
		anim.Play(currentHash);
	}
	public void AnimeEvent (BathEmotion BabyEmotion) {
		AudioClip[] Current = null;

		switch(BabyEmotion) {
		case BathEmotion.Happy:
			Current = HappyClips;
			break;
		case BathEmotion.Hot:
		case BathEmotion.Cold:
		case BathEmotion.NoNo:
			Current = CryingClips;
			break;
		}
		// Idel maps to no clips, so it plays nothing.
		if(Current == null)
			return;
		
		// A clip that is already playing is not interrupted. The int overload of Random.Range
		// excludes its upper bound, so the index stays inside the array.
		if(Current.Length > 0 && !fxPlayer.isPlaying) {
			int randClip = Random.Range (0, Current.Length);
			fxPlayer.clip = Current[randClip];
			fxPlayer.Play();
		}
	}
}
