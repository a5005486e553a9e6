/*
 * Pours food when the device is tilted past -0.33 on the accelerometer's x axis while
 * isFoodCaneGlowing is set, a flag that FoodCaneGlowScript raises. The flag is cleared before
 * pouring, so one tilt pours once.
 */
using UnityEngine;

public class FoodBehaviourScript : MonoBehaviour {

    private DiningRoomSoundScript soundScript;
    public tk2dSprite soundObj;

    private FoodPourScript foodPourScript;
    public tk2dSprite foodCaneGlow,foodPour;

	public bool isFoodCaneGlowing;
    
	// Use this for initialization
	void Start () {

        foodPourScript = foodPour.GetComponent<FoodPourScript>();
        soundScript = soundObj.GetComponent<DiningRoomSoundScript>();

	}
	
	// Update is called once per frame
	void Update () {
	
        Vector3 dir = Vector3.zero;

        dir.x = Input.acceleration.x;

         if (dir.x < -0.33f && isFoodCaneGlowing)
        {
            isFoodCaneGlowing = false;

            playPourFoodAnim();
        }
	}


    private void playPourFoodAnim()
    {
        // rotation.z is the quaternion's z component, not an angle. From an unrotated start, the
        // 80-degree turn below makes it about 0.64 (sin 40°), so later calls skip the pour.
        if(transform.rotation.z == 0){
            Debug.Log("Food Cane is Tapped");
        transform.Rotate(0, 0, 80);

        foodPourScript.playFoodPourAnim();

        soundScript.playFoodPourSfx();

        foodCaneGlow.gameObject.SetActive(false);
        }
    }

}
