/*
 * Launches random free child bubbles once a second between StartBubbles and StopBubbles.
 */
using UnityEngine;

public class BubbleControll : MonoBehaviour 
{
	int MaxBubble;
	BubbleBehaviour[] Bubbles;
	
	void Start () 
	{
		MaxBubble=transform.childCount;
		Bubbles=new BubbleBehaviour[MaxBubble];
		for(int i=0;i<MaxBubble;i++)
		{
			Bubbles[i]=transform.GetChild(i).GetComponent<BubbleBehaviour>();
		}
	}
	
	public void StopBubbles()
	{
		// Stops the launches; bubbles already in flight keep going.
		CancelInvoke();
	}
	
	public void StartBubbles()
	{
		InvokeRepeating("MakeAllFly",0,1);
	}
	
	void MakeAllFly()
	{
		// The int range excludes 3, so each second launches 0, 1 or 2 bubbles.
		int Lookcount=Random.Range(0,3);
		for(int i=0;i<Lookcount;i++)
		{
			DidOneFly();
		}
	}
	
	void DidOneFly()
	{
		int Lookcount=3;
		// Makes up to three random picks; if all of them land on flying bubbles, none launches
		// this round.
		for(int i=0;i<Lookcount;i++)
		{
			int Number=Random.Range(0,MaxBubble);
			if(Bubbles[Number ].Poped)
			{
				Bubbles[Number ].FlyIt();
				break;
			}
		}
	}
}
