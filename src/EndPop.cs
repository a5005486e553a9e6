using UnityEngine;

/// <summary>
/// Empty popup behaviour.
/// </summary>
public class EndPop : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
	
    }
	
    // Update is called once per frame
    void Update()
    {

    }
}
