/*
 * Plays a hot or cold tap-turning animation with the shared sound effect, and can open the room
 * store popup.
 */
using UnityEngine;

public class TapController : MonoBehaviour {
	public GameObject HotTap,ColdTap;
	public GameObject popRoomStore;
	AudioSource fxPlayer;
	void Start () {
		fxPlayer = GetComponent<AudioSource>();
	}

	public void TurnTap(string tap)
	{
		// Any string other than "Hot" or "Cold" does nothing.
		if(tap=="Hot")
		{
			Animation anim=HotTap.GetComponent<Animation>();
			anim.Play();
			fxPlayer.Play();
		}else if(tap=="Cold")
		{
			Animation anim=ColdTap.GetComponent<Animation>();
			anim.Play();
			fxPlayer.Play();
		}
	}
	
	private void CallStorePopUp()
	{
		popRoomStore.gameObject.SetActive(true);
	}
}
