using UnityEngine;

/*===========================================================
 * 
 * 		FISH BEHAVIOUR
 * 	A script to Handle the side to side moving edge collision detection
 * 	of a fish in the fish game
 * 
 ===========================================================*/

public class FishBehaviour : MonoBehaviour 
{
	public bool isMainFish = false;
	private tk2dSprite body;
	private int facing;
	
	public int weight = 1;
	public int speed = 2;
	
	public bool notDead = true;
	
	void Start ()
	{
		tag = "Fish";
		
		body 	= GetComponentInChildren<tk2dSprite>();
		
		SpawnNow();
	}
	
	void FixedUpdate()
	{
		if(notDead)
		{
			// Past x = 6 or -6 the fish turns back, so it stays inside the screen even if spawned
			// outside it.
			if(transform.position.x > 6f)
			{
				facing = -1;
				body.FlipX = false;
			}
			else if(transform.position.x < -6f)
			{
				facing = 1;
				body.FlipX = true;
			}
			
			// Facing is always 1 or -1, so this moves speed units per second left or right.
			transform.Translate(speed * facing * Time.deltaTime,0,0);
		}
	}
	
	public void SpawnNow()
	{
		// Sizes the collider to the sprite so the hook's ray hits the visible fish.
		GetComponentInChildren<BoxCollider>().size = new Vector3(body.GetBounds().size.x,body.GetBounds().size.y,10);
		
		// Random.Range on ints excludes the top value, giving 0 or 1, mapped to 1 or -1.
		facing = Random.Range(0,2);
		facing = facing == 0 ? 1 : -1;
		
		if(facing == 1)
		{
			body.FlipX = true;
		}
	}
}
