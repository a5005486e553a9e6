/*
 * Plays the intro movie full screen on the pink background, cancellable by input, and schedules
 * loading of the MainMenu scene 0.2 seconds after Start.
 */
using UnityEngine;

public class IntroVideoScript : MonoBehaviour {

    public Color pink;
	// Use this for initialization
	void Start () {
        Handheld.PlayFullScreenMovie("croped.mp4",pink, FullScreenMovieControlMode.CancelOnInput , 
            FullScreenMovieScalingMode.AspectFit);

        Invoke("NavigateToHome", 0.2f);
	}
    
    void NavigateToHome()
    {
        Application.LoadLevel("MainMenu");
    }
}
