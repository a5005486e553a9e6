using UnityEngine;

/// <summary>
/// Runs one timed round: swinging hook, throw on press, reel on release or catch.
/// </summary>
public class FishingGame : MonoBehaviour 
{
	public tk2dSprite Hook;
	public LineRenderer LineMaker;
	
	private const int AngleChangeValue = 2;
	
	private const float PullEmptyValue = 5f;
	private float PullValue = 4.0f;
	private float FishWeight = 4.0f;
	private const float TotalTime = 30.0f;
	
	public tk2dUIProgressBar Bar;
	public GameObject PopupBox;
	public GameObject WinPop;
	public GameObject LosePop;
	
	public AudioClip HookReel, FishCatch, Win;

	private bool gameIsOver = false;
	
	
	private float CurrTime;
	private int AngleChange;
	private bool hookMoving = false;
	private bool pullUp = false;
	private Vector3 hookAncor;
	private GameObject fishGot;
	private AudioSource fxPlayer;
	

	void Start () 
	{
		fxPlayer = GetComponent<AudioSource>();
		StartGame();
	}
	void StartGame()
	{
		AngleChange = AngleChangeValue;
		hookAncor 	= Hook.transform.position;
		
		Bar.Value = 1;
		CurrTime = TotalTime;
		
		gameIsOver = false;

		PopupBox.gameObject.SetActive(false);
	}
	
	void GameOver(bool b)
	{
		gameIsOver = true;
		PopupBox.gameObject.SetActive(true);
		if(b)
		{
			fxPlayer.clip = Win;
			fxPlayer.Play();
		}
		WinPop.SetActive(b);
		LosePop.SetActive(!b);
	}
	
	void RetryMiniGame()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	void ExitMiniGame()
	{
		AutoFade.LoadLevel(BabyChooser.GameHome + "_PlayMode", 0.75f,0.75f,Color.black);
	}


	void FixedUpdate()
	{
		if(!gameIsOver)
		{
			// Time keeps running while the hook is out, so a slow reel can still lose.
			CurrTime -= Time.deltaTime;
			
			/*if its not time out */
			if(CurrTime > 0)
			{
				Bar.Value = CurrTime/TotalTime;
			}
			/*if its Time out means lose*/
			else
			{
				GameOver(false);
			}
			
			
		/*	angle animation while hook not in motion*/
			if(!hookMoving)
			{
				float angle = Hook.transform.eulerAngles.z;
				// Swing turns around near 90 and 250 degrees, stepping 2 degrees each physics
				// tick.
				if(angle > 90 && angle < 100)
				{
					AngleChange = -AngleChangeValue;
				}
				else if(angle < 270)
				{
					if(Hook.transform.eulerAngles.z > 250)
					{
						AngleChange = AngleChangeValue;
					}
				}
				
				angle += AngleChange;
				
				Hook.transform.eulerAngles = new Vector3(0,0,angle);
				// Collapsing both points hides the line while the hook swings.
				LineMaker.SetPosition(0,Vector3.zero);
				LineMaker.SetPosition(1,Vector3.zero);
			}
		/*	when hook in motion animation*/
			else
			{
				LineMaker.SetPosition(0,hookAncor);
				LineMaker.SetPosition(1,Hook.transform.position);
				
			/*	if not App Hook trow down animation 
			 * 	and detet enemys*/
				if(!pullUp)
				{
					Hook.transform.Translate(0,-PullValue * Time.deltaTime,0);
					
					// A short ray below the hook catches a fish as soon as the hook reaches its
					// collider edge.
					RaycastHit[] hits = Physics.RaycastAll(Hook.transform.position,-Hook.transform.up , 0.2f);
					
				/*	to detect raycast hits on the edge of a box collider*/
					foreach(RaycastHit hit in hits)
					{
						if(hit.collider.tag == "Fish")
						{
							fxPlayer.clip = FishCatch;
							fxPlayer.Play();
							fishGot = hit.collider.gameObject;
							// Stops the fish swimming so it stays on the hook.
							fishGot.GetComponent<FishBehaviour>().notDead = false;
							FishWeight = fishGot.GetComponent<FishBehaviour>().weight;
							pullUp = true;
							// Heavier fish reel slower: weight 2 gives 5 / 2 = 2.5 units per
							// second.
							PullValue =	PullEmptyValue/FishWeight;
							break;
						}
					}
				}
			/*	if hook trow worked trow value for pulling up Animation*/
				else
				{
					Hook.transform.Translate(0,PullValue * Time.deltaTime,0);
					
					if(fishGot != null)
					{
						// The caught fish follows the hook until it is pulled up.
						fishGot.transform.position = Hook.transform.position;
						fishGot.transform.rotation = Hook.transform.rotation;
					}
					
				/*	if the hook is pulled up*/
					if(Hook.transform.position.y >= hookAncor.y)
					{
					/*	if fish catched all is good*/
						if(fishGot != null)
						{
						/*	if catched fish is the main one means has won*/
							if(fishGot.GetComponent<FishBehaviour>().isMainFish)
							{
								GameOver(true);
							}
							else
							{
								GotHookBack();
							}
						}
					/*	if no fish got hook, just put back with animation*/
						else
						{
							 GotHookBack();
						}
					}
				}
			}
		}
	}
/*	when throw Again the hook with or without fish
 * 	Gooes to position*/
	void GotHookBack()
	{
		fxPlayer.Stop();
		// Snapping to the anchor undoes any overshoot past the start height.
		Hook.transform.position 	= hookAncor;
		hookMoving = false;		
		
		if(fishGot != null)
		{
			fishGot.SetActive(false);
			fishGot = null;
		}
	}
	
/*Mouse events*/
	void OnMouseDown()
	{	
		if(!hookMoving)
		{
			ThrowHook();
		}
	}
	
	void OnMouseUp()
	{
		// Releasing the press reels the hook back at once, with or without a fish.
		pullUp = true;
	}
/*	on trow hook func*/
	void ThrowHook()
	{
		hookMoving = true;
		pullUp = false;
		// Resets the speed that a previous heavy catch slowed down.
		PullValue =	PullEmptyValue;
		
		fxPlayer.clip = HookReel;
		fxPlayer.Play();
	}

}
