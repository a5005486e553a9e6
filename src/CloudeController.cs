using UnityEngine;

/// <summary>
/// Bubble showing one item sprite by name.
/// </summary>
public class CloudeController : MonoBehaviour {
    public GameObject Item;
    private tk2dSprite ItemImage;
	// Use this for initialization
	void Start () {
        ItemImage = Item.GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Show(string itemName)
    {
        gameObject.SetActive(true);
        ItemImage.SetSprite(itemName);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
