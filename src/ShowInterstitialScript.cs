using UnityEngine;

public class ShowInterstitialScript : MonoBehaviour {

	// Use this for initialization
    GameObject AdMan;
    AdManager AdManScript;
	void Start () 
    {
        if (AdMan == null)
        {
            // The scene needs an object tagged AdManager. An interstitial is requested every time
            // this object starts.
            AdMan = GameObject.FindWithTag("AdManager");
        }

        AdManScript = AdMan.GetComponent<AdManager>();
        AdManScript.ShowInterstitial();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
