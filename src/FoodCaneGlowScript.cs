/*
 * Drives the glow over the food container. playFoodCaneGlowAnim starts the foodCaneGlow animation
 * and arms pouring on FoodBehaviourScript. A release whose ray hits this glow's collider stops the
 * animation and moves the glow to (0, -10, 0).
 */
using UnityEngine;

public class FoodCaneGlowScript : MonoBehaviour {

    private FoodBehaviourScript foodCaneScript;
    public tk2dSprite foodCane;

	private tk2dSpriteAnimator foodAnimator;

	// Use this for initialization
	void Start () {

        foodCaneScript = foodCane.GetComponent<FoodBehaviourScript>();
		foodAnimator = GetComponent<tk2dSpriteAnimator>();

	}
	
	// Update is called once per frame
	void Update () {

		// This check runs on button release, not on press as in the drag scripts.
		if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
            RaycastHit objectHit;

            if (Physics.Raycast(ray, out objectHit)){
                //check if the object clicked is this one or not
                if (objectHit.collider.name == transform.name)
                {
                    stopFoodCaneGlowAnim();
                }
            }
        }

    }

    public void playFoodCaneGlowAnim() {
        foodAnimator.Play("foodCaneGlow");
        // Setting this flag is what lets the tilt in FoodBehaviourScript pour;
        // stopFoodCaneGlowAnim does not clear it.
        foodCaneScript.isFoodCaneGlowing = true;
    }
    
	public void stopFoodCaneGlowAnim()
    {
			foodAnimator.Stop();
			transform.position = new Vector3(0,-10,0);
    }

}
