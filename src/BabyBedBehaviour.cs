/*
 * Plays the baby's emotion animations by Animator state hash and random idle sounds.
 * SwitchToMotion picks the state and remembers in currentHash the one that a short NoNo reaction
 * returns to; AnimeEvent picks a sound clip for the given emotion.
 */
using UnityEngine;

public class BabyBedBehaviour : MonoBehaviour {
	int IdelHash = Animator.StringToHash("IdelAnimation"); 
	int HotHash = Animator.StringToHash("HotAnimation");
	int ColdHash = Animator.StringToHash("ColdAnimation");
	int HappyHash = Animator.StringToHash("HappyAnimation");
	int NoHash = Animator.StringToHash("NoNoAnim");
	
	int currentHash;

	AudioSource fxPlayer;
	Animator anim;
	
	public AudioClip[] IdelClips;
	
	void Start ()
	{
		anim = GetComponent<Animator>();
		fxPlayer=GetComponent<AudioSource>();
		currentHash=IdelHash;
	}

    public void SwitchToMotion(BathEmotion BabyEmotion,bool MustDo)
	{
		// Unless MustDo is set, a roll of 0–99 that comes out below 60 skips the change, so
		// optional calls take effect about 40% of the time.
		if(!MustDo)
		{
			int Rand=Random.Range(0,100);
			if(Rand<60)return;
		}
		switch(BabyEmotion)
		{
			case BathEmotion.Idel:
				currentHash=IdelHash;
				anim.Play(IdelHash);
				break;
			case BathEmotion.Hot:
				currentHash=HotHash;
				anim.Play(HotHash);
				break;
			case BathEmotion.Cold:
				currentHash=ColdHash;
				anim.Play(ColdHash);
				break;
			case BathEmotion.Happy:
				// currentHash is set to the idle state here, so a NoNo that follows Happy returns
				// to idle, not to Happy.
				currentHash=IdelHash;
				anim.Play(HappyHash);
				break;
			case BathEmotion.NoNo:
				// NoNo leaves currentHash as it is, and one second later BacktoPrvAnime replays
				// the remembered state.
				anim.Play(NoHash);
				Invoke("BacktoPrvAnime",1);
				break;
			default:
				Debug.LogError("Need BabyPose > "+BabyEmotion.ToString());
				break;
		}
	}
	
	void BacktoPrvAnime()
	{
		anim.Play(currentHash);
	}
	
	public void AnimeEvent(BathEmotion BabyEmotion)
	{
		AudioClip[] CurClip=null;
		switch(BabyEmotion)
		{
		case BathEmotion.Idel:
			CurClip=IdelClips;
			break;
		}
		if(CurClip==null)return;
		
		// Only Idel has clips, and no new clip starts while one is still playing.
		if (CurClip.Length > 0 && !fxPlayer.isPlaying) {
			
			int randomClip = Random.Range(0, CurClip.Length);
			fxPlayer.clip = CurClip[randomClip];
			fxPlayer.Play();
		
		}
	}
}
