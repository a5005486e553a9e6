/*
 * A two-state button that shows either the On or the Off object to match isOn. Start syncs the
 * objects without sound. The IsOn setter syncs them and calls PlaySfx, which plays the clip for
 * the new state through this object's AudioSource.
 */
using UnityEngine;

public class ToggleBtn : MonoBehaviour {

	public GameObject On, Off;
	bool isOn = true;
    public AudioClip OnAudio, OffAudio;
  
    /// <summary>
    /// Buat ngeset tombol ON OFF
    /// </summary>
    public bool IsOn{
		get{return isOn;}
		set{
			isOn = value;
			On.SetActive (isOn);
			Off.SetActive (!isOn);
            PlaySfx();
		}
	}

	// Use this for initialization
	void Start () {
		On.SetActive (isOn);
		Off.SetActive (!isOn);
        fxPlayer = GetComponent<AudioSource>();
	}

    void PlaySfx()
    {
        // If IsOn is set before Start has run, fxPlayer is still null, so the change is shown but
        // plays no sound.
        if (fxPlayer == null) return;
        if (isOn && OnAudio != null)
        {
            fxPlayer.clip = OnAudio;
            fxPlayer.Play();
        }
        else if (!isOn && OffAudio != null)
        {
            fxPlayer.clip = OffAudio;
            fxPlayer.Play();
        }
    }

    AudioSource fxPlayer;
}
