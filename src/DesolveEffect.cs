using UnityEngine;

/// <summary>
/// Only holds two effect objects from the Inspector; no logic here.
/// </summary>
public class DesolveEffect : MonoBehaviour {

    public GameObject effect1;
    public GameObject effect2;

	// Use this for initialization
	void Start () {
	
	}
}
