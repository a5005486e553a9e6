/*
 * Runs a five-round drag-and-drop jigsaw in which the player drags each piece of the current set
 * onto its shade, and the round ends when every shade is filled. Update drives all of it: a press
 * calls CheckIfShapeIsTapped to pick a piece by raycast, the piece follows the pointer, and the
 * release calls CheckIfShapeIsMatched before moving the piece back. setNumber selects which of the
 * five parallel groups of shapes, shades, slides and images each step touches. After a round
 * completes, fadeValue counts down to fade the shades and pulse the finished image. It then calls
 * resetValues for the next set, or loads another scene after the fifth.
 */
using UnityEngine;

public class JigsawPuzzleScript : MonoBehaviour {

	/// <summary>
	/// Parallel per-set arrays: shapes_SetN[i] is a draggable piece and shades_SetN[i] is its
	/// target, and they match only at the same index. resetValues indexes them with fixed counts of
	/// 3, 4, 4, 5 and 6, so each array needs at least that many entries.
	/// </summary>
	public tk2dSprite[] shapes_Set1;
	public tk2dSprite[] shades_Set1;
	public tk2dSprite[] shapes_Set2;
	public tk2dSprite[] shades_Set2;
	public tk2dSprite[] shapes_Set3;
	public tk2dSprite[] shades_Set3;
	public tk2dSprite[] shapes_Set4;
	public tk2dSprite[] shades_Set4;
	public tk2dSprite[] shapes_Set5;
	public tk2dSprite[] shades_Set5;

	/// <summary>
	/// One slide per set; resetValues shows the current set's slide, and CheckIfShapeIsMatched
	/// hides it when the round is complete.
	/// </summary>
	public tk2dSprite S1_Slide;
	public tk2dSprite S2_Slide;
	public tk2dSprite S3_Slide;
	public tk2dSprite S4_Slide;
	public tk2dSprite S5_Slide;


	/// <summary>
	/// The finished picture for each set, enabled on completion; Update pulses it by writing
	/// scaleAmount into its localScale.
	/// </summary>
	public tk2dSprite S1_Image;
	public tk2dSprite S2_Image;
	public tk2dSprite S3_Image;
	public tk2dSprite S4_Image;
	public tk2dSprite S5_Image; 

	/// <summary>
	/// The current round, from 1 to 5. It selects the set that every branch reads, and only Update
	/// advances it, after a round's fade ends.
	/// </summary>
	private int setNumber = 1;
	
	/// <summary>
	/// Pieces placed this round; the round is complete when this equals numOfShades.
	/// </summary>
	private int numOfMatchedShapes = 0;

	private bool isShapeTapped = false;
	private bool isShapeMatched = false;
	private string shapeName;
	
	/// <summary>
	/// The length of the current name list, which is one more than numOfShades because of the
	/// trailing "EmptyObject" entry.
	/// </summary>
	private int numOfShapes=0;
	/// <summary>
	/// The index of the piece being dragged. Values of numOfShapes - 1 or more mean no real piece:
	/// a missed press sets numOfShapes - 1, and each release sets 6.
	/// </summary>
	private int idxOfSelectedShapes = 0;
	/// <summary>
	/// Where the dragged piece sat when it was picked; the release puts it back here.
	/// </summary>
	private Vector3 shapesOldPos;

	private int numOfShades = 0;
	
	/// <summary>
	/// Collider names checked against raycast hits, in the same order as shapes_Set1. The trailing
	/// "EmptyObject" entry sits at index numOfShapes - 1, which the release code treats as no
	/// piece.
	/// </summary>
	private string[] nameOfShapes_S1 = {"S1_Piece1", "S1_Piece2", "S1_Piece3",  "EmptyObject"};
	

	
	private string[] nameOfShapes_S2 = {"S2_Piece1", "S2_Piece2", "S2_Piece3", "S2_Piece4", "EmptyObject"};
	
	private string[] nameOfShapes_S3 = {"S3_Piece1", "S3_Piece2", "S3_Piece3", "S3_Piece4", "EmptyObject"};
	
	private string[] nameOfShapes_S4 = {"S4_Piece1", "S4_Piece2", "S4_Piece3", "S4_Piece4","S4_Piece5", "EmptyObject"};
	
	private string[] nameOfShapes_S5 = {"S5_Piece1", "S5_Piece2", "S5_Piece3", "S5_Piece4","S5_Piece5","S5_Piece6", "EmptyObject"};
	
	
	
	/// <summary>
	/// Reloads the current scene, so a fresh instance starts again with setNumber at 1.
	/// </summary>
	void RetryMiniGame(){
		
		Application.LoadLevel(Application.loadedLevel);
		
	}
	
	/// <summary>
	/// Leaves for the scene named from BabyChooser.GameHome, using the same call Update makes after
	/// the fifth set.
	/// </summary>
	void ExitMiniGame(){
		
		Debug.Log ("Exit From Zigsaw");
		
		AutoFade.LoadLevel (BabyChooser.GameHome + "_PlayMode", 0.75f, 0.75f, Color.black);
	}

	/// <summary>
	/// Countdown after a round completes, starting at 1. Values from 1 down to 0 set the shades'
	/// alpha, and later negative values time the image pulse and the next step.
	/// </summary>
	private float fadeValue = 1.0f;
	/// <summary>
	/// Uniform scale of the finished image. It is reset to 10 and changed by 0.4 per frame during
	/// the pulse.
	/// </summary>
	private float scaleAmount = 10.0f;
	private bool gameRunning = false;


	private AudioSource fxPlayer;
	public AudioClip tapSound;
	public AudioClip notMatchedSound;
	public AudioClip matchedSound;
	public AudioClip lvlCompleteSound;
	
	public GameObject VoiceHelper;
	private PlayVoices voiceScript;

	const int talkChance = 50; // 50%
	

	// Use this for initialization
	void Start () {
		// Every sound effect shares this one AudioSource, so each Play replaces whatever clip was
		// playing.
		fxPlayer = GetComponent<AudioSource> ();
		voiceScript = VoiceHelper.GetComponent<PlayVoices> ();

		// resetValues must run before the first Update because it sets numOfShapes and numOfShades
		// for set 1. While numOfShades is 0, the check 0 == 0 in Update would already count as a
		// completed round.
		resetValues ();
		popUp.gameObject.SetActive (false);

	}

	void SayHappyVoice()
	{
		// Random.Range with int arguments excludes the upper bound and gives 0 to 99, so values 0
		// to 49 speak: 50 of the 100 outcomes.
		int randomVal = Random.Range (0,100);
		if (randomVal < talkChance) {
			voiceScript.SpeakMessage(PlayVoiceType.GoodJob);
		}
	}


	// Update is called once per frame
	void Update () {
		// Take user input
		if( Input.GetMouseButtonDown(0) && CheckIfShapeIsTapped()){
			// The guard plays the tap sound only when a drag starts, not on a press while a drag
			// is already active.
			if(!isShapeTapped)
			{
				isShapeTapped = true;

				fxPlayer.clip = tapSound;
				fxPlayer.Play();
			}
				
		}
		
		if(isShapeTapped){
			// While a drag is active, the selected piece is placed under the pointer, 10 world
			// units in front of the camera, by ScreenToWorldPoint.
			var posX = Input.mousePosition.x;
			var posY = Input.mousePosition.y;

			if(setNumber==1){
				shapes_Set1[idxOfSelectedShapes].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(posX, posY, 10));
			}else
				if(setNumber==2){
					shapes_Set2[idxOfSelectedShapes].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(posX, posY, 10));
				}else
					if(setNumber==3){
						shapes_Set3[idxOfSelectedShapes].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(posX, posY, 10));
					}else
						if(setNumber==4){
							shapes_Set4[idxOfSelectedShapes].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(posX, posY, 10));
						}else
							if(setNumber==5){
								shapes_Set5[idxOfSelectedShapes].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(posX, posY, 10));
							}
		}
		
		if(Input.GetMouseButtonUp (0)){
			
			// Matching only runs while no match is pending. gameRunning is set true in resetValues
			// and cleared when the round is finished.
			if(!isShapeMatched && gameRunning ){	
				CheckIfShapeIsMatched();
			}
			
			// This runs after the match test because that test reads the piece's bounds at its
			// drop position. The piece then returns to shapesOldPos at normal scale, and indices
			// of numOfShapes - 1 and above are skipped.
			if(idxOfSelectedShapes<numOfShapes-1){
				if(setNumber==1){
					shapes_Set1[idxOfSelectedShapes].transform.position = shapesOldPos;
					shapes_Set1[idxOfSelectedShapes].transform.localScale = new Vector3 (1f, 1f, 0);
				}else
					if(setNumber==2){
						shapes_Set2[idxOfSelectedShapes].transform.position = shapesOldPos;
						shapes_Set2[idxOfSelectedShapes].transform.localScale = new Vector3 (1f, 1f, 0);
					}else
						if(setNumber==3){
							shapes_Set3[idxOfSelectedShapes].transform.position = shapesOldPos;
							shapes_Set3[idxOfSelectedShapes].transform.localScale = new Vector3 (1f, 1f, 0);
						}else
							if(setNumber==4){
								shapes_Set4[idxOfSelectedShapes].transform.position = shapesOldPos;
								shapes_Set4[idxOfSelectedShapes].transform.localScale = new Vector3 (1f, 1f, 0);
							}else
								if(setNumber==5){
									shapes_Set5[idxOfSelectedShapes].transform.position = shapesOldPos;
									shapes_Set5[idxOfSelectedShapes].transform.localScale = new Vector3 (1f, 1f, 0);
								}
			}
			
			// On a match the piece is hidden and its shade is shown in its place, moved to z = 1;
			// resetValues later sets z back to 0.
			if(isShapeMatched){
				if(setNumber==1){
					Vector3 v = shades_Set1[idxOfSelectedShapes].transform.position;
					shades_Set1[idxOfSelectedShapes].transform.position = new Vector3(v.x, v.y, 1);
					shapes_Set1[idxOfSelectedShapes].gameObject.SetActive(false);
					shades_Set1[idxOfSelectedShapes].gameObject.renderer.enabled = true;
				}else
					if(setNumber == 2){
						Vector3 v = shades_Set2[idxOfSelectedShapes].transform.position;
						shades_Set2[idxOfSelectedShapes].transform.position = new Vector3(v.x, v.y, 1);
						shapes_Set2[idxOfSelectedShapes].gameObject.SetActive(false);
						shades_Set2[idxOfSelectedShapes].gameObject.renderer.enabled = true;
					}else
						if(setNumber == 3){
							Vector3 v = shades_Set3[idxOfSelectedShapes].transform.position;
							shades_Set3[idxOfSelectedShapes].transform.position = new Vector3(v.x, v.y, 1);
							shapes_Set3[idxOfSelectedShapes].gameObject.SetActive(false);
							shades_Set3[idxOfSelectedShapes].gameObject.renderer.enabled = true;
						}else
							if(setNumber == 4){
								Vector3 v = shades_Set4[idxOfSelectedShapes].transform.position;
								shades_Set4[idxOfSelectedShapes].transform.position = new Vector3(v.x, v.y, 1);
								shapes_Set4[idxOfSelectedShapes].gameObject.SetActive(false);
								shades_Set4[idxOfSelectedShapes].gameObject.renderer.enabled = true;
							}else
								if(setNumber == 5){
									Vector3 v = shades_Set5[idxOfSelectedShapes].transform.position;
									shades_Set5[idxOfSelectedShapes].transform.position = new Vector3(v.x, v.y, 1);
									shapes_Set5[idxOfSelectedShapes].gameObject.SetActive(false);
									shapes_Set5[idxOfSelectedShapes].gameObject.renderer.enabled = false;
									shades_Set5[idxOfSelectedShapes].gameObject.renderer.enabled = true;
								}
					fxPlayer.clip = matchedSound;
					fxPlayer.Play();
					SayHappyVoice ();
				} else if(isShapeTapped) {
				fxPlayer.clip = notMatchedSound;
				fxPlayer.Play();
				}
			
			isShapeTapped=false;
			isShapeMatched = false;
			// 6 is at least numOfShapes - 1 for every set (the largest is 7 - 1 = 6), so no real
			// piece counts as selected until the next press picks one.
			idxOfSelectedShapes = 6;

				// Set from CheckIfShapeIsMatched earlier in this same release, so the completion
				// sound plays once, on the release that finishes the round.
				if(gameRunning && numOfMatchedShapes == numOfShades)
				{
					gameRunning = false;
					fxPlayer.clip = lvlCompleteSound;
					fxPlayer.Play();
				}
			}

			// This runs every frame once the round is complete, until resetValues clears
			// numOfMatchedShapes. fadeValue drops by the frame time, so it equals 1 minus the
			// seconds since completion; after 2 s it is -1.
			if(numOfMatchedShapes == numOfShades)
			{
				fadeValue -= Time.deltaTime;
				// Sets 1 to 4 advance once fadeValue passes -3.5, about 4.5 s after completion.
				// resetValues then puts fadeValue back to 1 and zeroes the count, which ends this
				// block.
				if(setNumber < 5)
				{
					if(fadeValue < -3.5f)
					{
						setNumber ++;
						resetValues ();
					}
				} else {
					// The fifth set leaves the scene once fadeValue passes -3.0, about 4 s after
					// completion.
					if(fadeValue < -3.0f)
					{
						AutoFade.LoadLevel (BabyChooser.GameHome + "_PlayMode", 0.75f, 0.75f, Color.black);
				    }
				}

				// During the first second, the current set's shades, which show the placed pieces,
				// fade from alpha 1 toward 0.
				if(fadeValue >= 0)
				{
					for(int i=0; i<numOfShades; i++){
						if(setNumber == 1){
							shades_Set1[i].color = new Color(1, 1, 1, fadeValue);
						}
						else if(setNumber == 2){
							shades_Set2[i].color = new Color(1, 1, 1, fadeValue);
						}
						else if(setNumber == 3){
							shades_Set3[i].color = new Color(1, 1, 1, fadeValue);
						}
						else if(setNumber == 4){
							shades_Set4[i].color = new Color(1, 1, 1, fadeValue);
						}
						else if(setNumber == 5){
							shades_Set5[i].color = new Color(1, 1, 1, fadeValue);
						}
					}
				}

				// Between fadeValue -2.0 and -2.25 (about 3.0 to 3.25 s) the image grows by 0.4
				// per frame, so the peak depends on frame rate. At 60 fps, roughly 15 frames take
				// the scale from 10 to about 16.
				if(fadeValue <= -2.0f && fadeValue >= -2.25f)
				{
					scaleAmount += 0.4f;
					if(setNumber == 1){
						S1_Image.transform.localScale = new Vector3 (scaleAmount, scaleAmount, 0);
					}
					else if(setNumber == 2){
						S2_Image.transform.localScale = new Vector3 (scaleAmount, scaleAmount, 0);
					}
					else if(setNumber == 3){
						S3_Image.transform.localScale = new Vector3 (scaleAmount, scaleAmount, 0);
					}
					else if(setNumber == 4){
						S4_Image.transform.localScale = new Vector3 (scaleAmount, scaleAmount, 0);
					}
					else if(setNumber == 5){
						S5_Image.transform.localScale = new Vector3 (scaleAmount, scaleAmount, 0);
					}
					
				}
				// The next quarter second shrinks the image by the same step, bringing it back
				// near 10 when both windows get similar frame counts. A frame at exactly -2.25
				// falls in both windows.
				if(fadeValue <= -2.25f && fadeValue >= -2.5f)
				{
						scaleAmount -= 0.4f;
						if(setNumber == 1){
							S1_Image.transform.localScale = new Vector3 (scaleAmount, scaleAmount, 0);
						}
						else if(setNumber == 2){
							S2_Image.transform.localScale = new Vector3 (scaleAmount, scaleAmount, 0);
						}
						else if(setNumber == 3){
							S3_Image.transform.localScale = new Vector3 (scaleAmount, scaleAmount, 0);
						}
						else if(setNumber == 4){
							S4_Image.transform.localScale = new Vector3 (scaleAmount, scaleAmount, 0);
						}
						else if(setNumber == 5){
						S5_Image.transform.localScale = new Vector3 (scaleAmount, scaleAmount, 0);
					    }
				}
		}
	}

	public GameObject popUp;
	/// <summary>
	/// Played by CheckIfShapeIsMatched when the last piece of a round is placed.
	/// </summary>
	public ParticleSystem effect;

	void MakePopUpEnable()
	{
		popUp.gameObject.SetActive (true);
	}

	/// <summary>
	/// Casts a ray from the pointer and compares the hit collider's name with each name in the
	/// current set. On a hit it records the index and the starting position, and scales the piece
	/// to 1.2.
	/// </summary>
	bool CheckIfShapeIsTapped(){
		
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		if(Physics.Raycast(ray, out hit)){
			
			for (int i = 0; i < numOfShapes; i++) {			
				if (setNumber == 1) {
					shapeName = nameOfShapes_S1 [i];
				} else if (setNumber == 2) {
					shapeName = nameOfShapes_S2 [i];
				} else if (setNumber == 3) {
					shapeName = nameOfShapes_S3 [i];
				} else if (setNumber == 4) {
					shapeName = nameOfShapes_S4 [i];
				} else if (setNumber == 5) {
					shapeName = nameOfShapes_S5 [i];
				}
				if (hit.collider.name == shapeName) {

					idxOfSelectedShapes = i;
					if (setNumber == 1) {
						shapesOldPos = shapes_Set1 [i].transform.position;
						shapes_Set1 [i].transform.localScale = new Vector3 (1.2f, 1.2f, 0);
					} else if (setNumber == 2) {
						shapesOldPos = shapes_Set2 [i].transform.position;
						shapes_Set2 [i].transform.localScale = new Vector3 (1.2f, 1.2f, 0);
					} else if (setNumber == 3) {
						shapesOldPos = shapes_Set3 [i].transform.position;
						shapes_Set3 [i].transform.localScale = new Vector3 (1.2f, 1.2f, 0);
					} else if (setNumber == 4) {
						shapesOldPos = shapes_Set4 [i].transform.position;
						shapes_Set4 [i].transform.localScale = new Vector3 (1.2f, 1.2f, 0);
					} else if (setNumber == 5) {
						shapesOldPos = shapes_Set5 [i].transform.position;
						shapes_Set5 [i].transform.localScale = new Vector3 (1.2f, 1.2f, 0);
					}
					return true;
				}
			}
		}
		// A miss, or a hit on a collider whose name is in no list, selects index numOfShapes - 1,
		// which Update treats as no piece.
		idxOfSelectedShapes = numOfShapes - 1;
		return false;
	}
	
	/// <summary>
	/// Counts a match only when the dragged piece's renderer bounds overlap the shade with its own
	/// index; overlapping any other shade counts nothing. Update then deactivates the matched
	/// piece, so it cannot be picked and counted a second time.
	/// </summary>
	void CheckIfShapeIsMatched(){
		for (int i = 0; i < numOfShades; i++) {
			if (setNumber == 1) {	
				if (shapes_Set1 [idxOfSelectedShapes].renderer.bounds.Intersects (shades_Set1 [i].renderer.bounds) && idxOfSelectedShapes == i) {
					isShapeMatched = true;
					numOfMatchedShapes++;
				}
			} else if (setNumber == 2) {	
				if (shapes_Set2 [idxOfSelectedShapes].renderer.bounds.Intersects (shades_Set2 [i].renderer.bounds) && idxOfSelectedShapes == i) {
					isShapeMatched = true;
					numOfMatchedShapes++;
				}
						} else if (setNumber == 3) {	
						
						if (shapes_Set3 [idxOfSelectedShapes].renderer.bounds.Intersects (shades_Set3 [i].renderer.bounds) && idxOfSelectedShapes == i) {
							isShapeMatched = true;
							numOfMatchedShapes++;
						}
				} else if (setNumber == 4) {
						
						if (shapes_Set4 [idxOfSelectedShapes].renderer.bounds.Intersects (shades_Set4 [i].renderer.bounds) && idxOfSelectedShapes == i) {
							isShapeMatched = true;
							numOfMatchedShapes++;
						}
				} else if (setNumber == 5) {	
						
						if (shapes_Set5 [idxOfSelectedShapes].renderer.bounds.Intersects (shades_Set5 [i].renderer.bounds) && idxOfSelectedShapes == i) {
							isShapeMatched = true;
							numOfMatchedShapes++;
						}
					}
		}

		// When the count reaches numOfShades, the particle effect plays and the slide is swapped
		// for the finished image. On the same release, Update sees the same equality and starts
		// the fade.
		if (numOfMatchedShapes == numOfShades) {
				effect.Play();
				if (setNumber == 1) {
						S1_Slide.renderer.enabled = false;
						S1_Image.renderer.enabled = true;  
				} else
			if (setNumber == 2) {
				S2_Slide.renderer.enabled = false;
				S2_Image.renderer.enabled = true;  
			} else
			if (setNumber == 3) {
				S3_Slide.renderer.enabled = false;
				S3_Image.renderer.enabled = true;
			} else
			if (setNumber == 4) {
				S4_Slide.renderer.enabled = false;
				S4_Image.renderer.enabled = true;
			} else
			if (setNumber == 5) {
				S5_Slide.renderer.enabled = false;
				S5_Image.renderer.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Prepares the round named by setNumber: it clears the counters, restarts fadeValue and
	/// scaleAmount, hides every set's pieces and shades, then shows only the current set.
	/// </summary>
	void resetValues() {
		numOfMatchedShapes = 0;

		fadeValue = 1.0f;
		gameRunning = true;
		scaleAmount = 10;

		// The fixed counts 3, 4, 4, 5 and 6 equal each set's numOfShades, and each shade's z goes
		// back to 0 after a match moved it to 1.
		for (int i = 0; i < 3; i++) {
			Vector3 v1 = shades_Set1 [i].transform.position;
			shades_Set1 [i].transform.position = new Vector3 (v1.x, v1.y, 0);
			shapes_Set1 [i].gameObject.SetActive (false);
			shades_Set1 [i].gameObject.SetActive (false);
		}
		
		for (int i = 0; i < 4; i++) {
			Vector3 v1 = shades_Set2 [i].transform.position;
			shades_Set2 [i].transform.position = new Vector3 (v1.x, v1.y, 0);
			shapes_Set2 [i].gameObject.SetActive (false);
			shades_Set2 [i].gameObject.SetActive (false);

		}

		for (int i = 0; i < 4; i++) {
			Vector3 v1 = shades_Set3 [i].transform.position;
			shades_Set3 [i].transform.position = new Vector3 (v1.x, v1.y, 0);
			shapes_Set3 [i].gameObject.SetActive (false);
			shades_Set3 [i].gameObject.SetActive (false);
		}

		for (int i = 0; i < 5; i++) {
			Vector3 v1 = shades_Set4 [i].transform.position;
			shades_Set4 [i].transform.position = new Vector3 (v1.x, v1.y, 0);
			shapes_Set4 [i].gameObject.SetActive (false);
			shades_Set4 [i].gameObject.SetActive (false);
		}

		for (int i = 0; i < 6; i++) {
			Vector3 v1 = shades_Set5 [i].transform.position;
			shades_Set5 [i].transform.position = new Vector3 (v1.x, v1.y, 0);
			shapes_Set5 [i].gameObject.SetActive (false);
			shades_Set5 [i].gameObject.SetActive (false);
		}
		
		// The current set's shades are active but their renderers are off, so each stays invisible
		// until a match enables it.
		if (setNumber == 1) {
			for (int i = 0; i < 3; i++) {
				shapes_Set1 [i].gameObject.SetActive (true);
				shades_Set1 [i].gameObject.SetActive (true);
				shades_Set1 [i].gameObject.renderer.enabled = false;
			}
		} else if (setNumber == 2) {
			for (int i = 0; i < 4; i++) {
				shapes_Set2 [i].gameObject.SetActive (true);
				shades_Set2 [i].gameObject.SetActive (true);
				shades_Set2 [i].gameObject.renderer.enabled = false;
			}
		} else if (setNumber == 3) {
			for (int i = 0; i < 4; i++) {
				shapes_Set3 [i].gameObject.SetActive (true);
				shades_Set3 [i].gameObject.SetActive (true);
				shades_Set3 [i].gameObject.renderer.enabled = false;
			}
		} else if (setNumber == 4) {
			for (int i = 0; i < 5; i++) {
				shapes_Set4 [i].gameObject.SetActive (true);
				shades_Set4 [i].gameObject.SetActive (true);
				shades_Set4[i].gameObject.renderer.enabled = false;
			}
		} else if (setNumber == 5) {
			for (int i = 0; i < 6; i++) {
				shapes_Set5 [i].gameObject.SetActive (true);
				shades_Set5 [i].gameObject.SetActive (true);
				shades_Set5 [i].gameObject.renderer.enabled = false;
			}

		}

		// Restores full alpha on every set's shades, undoing the completion fade.
		for(int i=0; i<3; i++){
			shades_Set1[i].color = new Color(1, 1, 1, 1);
		}
		for(int i=0; i<4; i++){
			shades_Set2[i].color = new Color(1, 1, 1, 1);
		}
		for(int i=0; i<4; i++){
			shades_Set3[i].color = new Color(1, 1, 1, 1);
		}
		for(int i=0; i<5; i++){
			shades_Set4[i].color = new Color(1, 1, 1, 1);
		}
		for(int i=0; i<6; i++){
			shades_Set5[i].color = new Color(1, 1, 1, 1);
		}
		
		S1_Image.renderer.enabled = false;
		S2_Image.renderer.enabled = false;
		S3_Image.renderer.enabled = false;
		S4_Image.renderer.enabled = false;
		S5_Image.renderer.enabled = false;

		S1_Slide.renderer.enabled = false;
		S2_Slide.renderer.enabled = false;
		S3_Slide.renderer.enabled = false;
		S4_Slide.renderer.enabled = false;
		S5_Slide.renderer.enabled = false;
		// Only the current set's slide is shown; its image stays hidden until
		// CheckIfShapeIsMatched completes the round.
		if (setNumber == 1) {
			S1_Slide.renderer.enabled = true;
		}else
		if (setNumber == 2) {
			S2_Slide.renderer.enabled = true;
		}else
		if (setNumber == 3) {
			S3_Slide.renderer.enabled = true;
		}else
		if (setNumber == 4) {
			S4_Slide.renderer.enabled = true;
		}else
			if (setNumber == 5) {
				S5_Slide.renderer.enabled = true;
			}
		isShapeTapped = false;
		isShapeMatched = false;
		
		// For example, set 1 has 4 names and 3 shades, so a missed press selects index 3, the
		// "EmptyObject" slot.
		if (setNumber == 1) {
			numOfShapes = 4;
			numOfShades = 3;
		} else if (setNumber == 2) {
			numOfShapes = 5;
			numOfShades = 4;
		} else if (setNumber == 3) {
			numOfShapes = 5;
			numOfShades = 4;
		} else if (setNumber == 4) {
			numOfShapes = 6;
			numOfShades = 5;
		} else if (setNumber == 5) {
			numOfShapes = 7;
			numOfShades = 6;
		}
	}

}
