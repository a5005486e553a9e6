/*
 * Moves a pointing-hand sprite to show a gesture, in three modes: a straight stroke repeated from
 * its start, a rub that goes out and back, and circles around a point. Each play method shows the
 * renderer, sets the shared path fields, cancels any running mover and schedules its own mover
 * with InvokeRepeating. The mover steps the hand on each call. When a pass ends, it either starts
 * another pass or hides the hand 0.25 s later through removeHand. Because the fields are shared, a
 * new play call replaces any guide in progress.
 */
using UnityEngine;

public class HandTutScript : MonoBehaviour {

	Vector3 centerPnt;
	Vector3 startPnt;
	Vector3 endPnt;
	Vector3 currentPnt;
	Vector3 aPnt;
	Vector3 bPnt;
	Vector3 cPnt;

	/// <summary>
	/// Passes per guide. count is compared against this after each pass.
	/// </summary>
	int numberOfTimes = 2;
	int count;

	float angle;

	float incX =1f;
	float incY =1f;
	float speed =1f;
	/// <summary>
	/// Circle radius, replaced by each playHandTutCircular call.
	/// </summary>
	float r =0.5f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void playHandTut(Vector3 sP,Vector3 eP)
	{
		renderer.enabled = true;

		startPnt = sP;
		endPnt = eP;

		float x = endPnt.x - startPnt.x;
		if (x < 0)
		{
			x = -x;
		}
		float y =  endPnt.y - startPnt.y;
		if (y < 0)
		{
			y = -y;
		}

		// Speed is set so one pass takes 0.7 s. The step below is ±1 on the larger axis, so the
		// speed is that axis's distance over the time: a distance of 1.4 gives speed 2.
		speed = (x > y ? x : y)/0.7f; // distance/time. Here time is 0.7f;

		if (x > y)
		{
			// Example: from (-0.8,-3.4) to (0,-1.7), y (1.7) is the larger axis. So incX is about
			// 0.47, incY is 1 and speed is about 2.43.
			incX = (endPnt.x - startPnt.x)/(x);
			incY = (endPnt.y - startPnt.y)/(x);
		}else
		{
			incX = (endPnt.x - startPnt.x)/(y);
			incY = (endPnt.y - startPnt.y)/(y);
		}

		// count also counts the pass that is just starting, so a new guide starts it at 1. It goes
		// back to 0 when the hand is hidden.
		count = 1;
		currentPnt = startPnt;
		transform.position = currentPnt;
		CancelInvoke("MoveHand");
		CancelInvoke("MoveHandRub");
		CancelInvoke("MoveHandCircular");
		// The repeat rate is the frame time measured at this call, and the first tick waits 0.25
		// s. Each tick moves the hand by the current frame's deltaTime times speed.
		InvokeRepeating("MoveHand",0.25f,Time.deltaTime);


	}
	void MoveHand()
	{
		// x decides when a pass is done; on a vertical line (incX 0) y does.
		if (incX < 0)
		{
			if (currentPnt.x > endPnt.x)
			{
				currentPnt.x += Time.deltaTime * (incX) * speed;
				currentPnt.y += Time.deltaTime * (incY) * speed;
				transform.position = new Vector3(currentPnt.x,currentPnt.y,currentPnt.z);
			}
			else
			{
				// count starts at 1, so with numberOfTimes at 2 the stroke plays twice, each time
				// from startPnt after a 0.25 s pause. count then returns to 0 and the hand is
				// hidden.
				if (count < numberOfTimes)
				{
					count ++;
					currentPnt = startPnt;
					
					CancelInvoke("MoveHand");
					CancelInvoke("MoveHandRub");
					CancelInvoke("MoveHandCircular");
					InvokeRepeating("MoveHand",0.25f,Time.deltaTime);
				}else
				{
					count = 0;
					CancelInvoke("MoveHand");
					CancelInvoke("MoveHandRub");
					CancelInvoke("MoveHandCircular");
					Invoke("removeHand",0.25f);
				}
			}

		}
		else
		{
			// The y test applies only when incX is 0. In that case the pass goes on while the hand
			// has not yet passed endPnt.y in the direction of incY.
			if (currentPnt.x < endPnt.x || (incX == 0 && (endPnt.y - currentPnt.y) * incY > 0))
			{
				currentPnt.x += Time.deltaTime * (incX) * speed;
				currentPnt.y += Time.deltaTime * (incY) * speed;
				transform.position = new Vector3(currentPnt.x,currentPnt.y,currentPnt.z);
			}
			else
			{
				if (count < numberOfTimes)
				{
					count ++;
					currentPnt = startPnt;
					CancelInvoke("MoveHand");
					CancelInvoke("MoveHandRub");
					CancelInvoke("MoveHandCircular");
					InvokeRepeating("MoveHand",0.25f,Time.deltaTime);
				}else
				{
					count = 0;
					CancelInvoke("MoveHand");
					CancelInvoke("MoveHandRub");
					CancelInvoke("MoveHandCircular");
					Invoke("removeHand",0.25f);
				}
			}
		}



	}
	public void playHandTutRub(Vector3 sP,Vector3 eP)
	{
		renderer.enabled = true;
		
		startPnt = sP;
		endPnt = eP;
		
		float x = endPnt.x - startPnt.x;
		if (x < 0)
		{
			x = -x;
		}
		float y =  endPnt.y - startPnt.y;
		if (y < 0)
		{
			y = -y;
		}
		
		speed = (x > y ? x : y)/0.7f; // distance/time. Here time is 0.7f;

		if (x > y)
		{
			incX = (endPnt.x - startPnt.x)/(x);
			incY = (endPnt.y - startPnt.y)/(x);
		}else
		{
			incX = (endPnt.x - startPnt.x)/(y);
			incY = (endPnt.y - startPnt.y)/(y);
		}
		
		// count is incremented here, not set. A rub begun at count 0 becomes 1; the first pass end
		// bumps it to 2 and calls back here with the ends swapped, making it 3. The return pass
		// therefore ends the guide.
		count ++;
		currentPnt = startPnt;
		transform.position = currentPnt;
		CancelInvoke("MoveHand");
		CancelInvoke("MoveHandRub");
		CancelInvoke("MoveHandCircular");
		InvokeRepeating("MoveHandRub",0.25f,Time.deltaTime);
		
		
	}
	void MoveHandRub()
	{
		if (incX < 0)
		{
			if (currentPnt.x > endPnt.x)
			{
				currentPnt.x += Time.deltaTime * (incX) * speed;
				currentPnt.y += Time.deltaTime * (incY) * speed;
				transform.position = new Vector3(currentPnt.x,currentPnt.y,currentPnt.z);
			}
			else
			{
				if (count < numberOfTimes)
				{
					count ++;
					currentPnt = startPnt;
					CancelInvoke("MoveHand");
					CancelInvoke("MoveHandRub");
					CancelInvoke("MoveHandCircular");
					// Swapping the ends reverses the direction and recomputes incX, incY and speed
					// for the return stroke.
					playHandTutRub(endPnt,startPnt);
				}else
				{
					count = 0;
					CancelInvoke("MoveHand");
					CancelInvoke("MoveHandRub");
					CancelInvoke("MoveHandCircular");
					Invoke("removeHand",0.25f);

				}
			}
			
		}
		else
		{
			if (currentPnt.x < endPnt.x || (incX == 0 && (endPnt.y - currentPnt.y) * incY > 0))
			{
				currentPnt.x += Time.deltaTime * (incX) * speed;
				currentPnt.y += Time.deltaTime * (incY) * speed;
				transform.position = new Vector3(currentPnt.x,currentPnt.y,currentPnt.z);
			}
			else
			{
				if (count < numberOfTimes)
				{
					count ++;
					currentPnt = startPnt;
					
					CancelInvoke("MoveHand");
					CancelInvoke("MoveHandRub");
					CancelInvoke("MoveHandCircular");
					playHandTutRub(endPnt,startPnt);
				}else
				{
					count = 0;
					CancelInvoke("MoveHand");
					CancelInvoke("MoveHandRub");
					CancelInvoke("MoveHandCircular");
					Invoke("removeHand",0.25f);

				}
			}
		}
		
		
		
	}

	public void playHandTutCircular(Vector3 center,float radius)
	{
		r = radius;
		centerPnt = center;
		renderer.enabled = true;
		// angle steps 3 degrees per tick, so one turn takes 120 ticks. Starting count at 1 gives
		// two turns.
		count = 1;
		angle = 0;
		// The hand sits on the centre until the first tick moves it to angle 0, a distance r to
		// the right.
		transform.position = currentPnt = center;

		CancelInvoke("MoveHand");
		CancelInvoke("MoveHandRub");
		CancelInvoke("MoveHandCircular");
		// Unlike the straight and rub guides, there is no initial delay here.
		InvokeRepeating("MoveHandCircular",0,Time.deltaTime);

		
	}
	void MoveHandCircular()
	{
		if (angle < 360)
		{
			currentPnt.x = centerPnt.x + r*Mathf.Cos(Mathf.Deg2Rad*(angle));
			currentPnt.y = centerPnt.y + r*Mathf.Sin(Mathf.Deg2Rad*(angle));
			
			transform.position = new Vector3(currentPnt.x,currentPnt.y,currentPnt.z);
			angle += 3f;
		}
		else
		{
			if (count < numberOfTimes)
			{
				count ++;
				angle = 0;
				CancelInvoke("MoveHand");
				CancelInvoke("MoveHandRub");
				CancelInvoke("MoveHandCircular");
				InvokeRepeating("MoveHandCircular",0,Time.deltaTime);
			}else
			{
				count = 0;
				CancelInvoke("MoveHand");
				CancelInvoke("MoveHandRub");
				CancelInvoke("MoveHandCircular");
				Invoke("removeHand",0.25f);

			}
		}

	}
	void removeHand()
	{
		// Only the renderer is hidden. The hand keeps its last position until the next play call
		// moves it.
		renderer.enabled = false;
	}


}
