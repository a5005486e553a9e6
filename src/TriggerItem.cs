/*
 * When a collider enters this trigger, sends TouchedWithThis with two names, the other object's
 * and then this one's. SendMessage through a component reaches every script on coltroller's
 * GameObject.
 */
using UnityEngine;

public class TriggerItem : MonoBehaviour {

    public GameObject coltroller;
    MonoBehaviour script;

	// Use this for initialization
	void Start () {
        script = coltroller.GetComponent<MonoBehaviour>();
	}

    void OnTriggerStay(Collider other)
    {
    }

    void OnTriggerExit(Collider other)
    {
    }
    
    void OnTriggerEnter(Collider other)
    {
        string[] TriggerMessage = new string[] { other.gameObject.name, this.transform.name };
        script.SendMessage("TouchedWithThis", TriggerMessage);
    }
}
