/*
 * Runs a shape-matching game over six sets of 3, 4, 6, 8, 10 and 12 slots, each slot made of a
 * slide, a hidden shade and a cover. resetValues lays out the current set with only the first two
 * slots uncovered. Update fades the slots in, lets one shape be dragged from the tray, and on
 * release CheckIfShapeIsMatched tests it against the open slots. Each match shows the slot's shade
 * and uncovers one more slot. Filling every slot plays the win effects and then resets for the
 * next set or leaves the scene.
 */
using UnityEngine;

public class ShapeMatchScript : MonoBehaviour {
    /// <summary>
    /// Praise plays on about half of the matches, since Random.Range(0, 100) gives 0 to 99.
    /// </summary>
    private const int talkChance = 50;
	/// <summary>
	/// Slot count per set, copied into numOfShades by resetValues; index 5 is the last set.
	/// </summary>
	private int[] shapeSets = {3, 4, 6, 8, 10, 12};
	/// <summary>
	/// numOfShapes spans all seven names, including EmptySprite at index 6. The slide, shade and
	/// cover arrays need at least 12 entries because Update and resetValues loop over 12.
	/// </summary>
	private int numOfShapes = 7, numOfShades = 6;
	private int currentSet;
	
	private int numOfMatchedShapes;
    /// <summary>
    /// Index into shapes of the held shape; 6, the EmptySprite entry, is the neutral value.
    /// </summary>
    private int idxOfSelectedShapes;
    /// <summary>
    /// Tray position of the picked shape, restored on each release so a shape can be used again.
    /// </summary>
    private Vector3 shapesOldPos;

    private string[] nameOfShapes = {"Shape1", "Shape2", "Shape3", "Shape4", "Shape5", "Shape6", "EmptySprite"};

    public tk2dSprite[] slides;
    public tk2dSprite[] shades;
    public tk2dSprite[] shapes;
    public tk2dSprite[] topSlides;

	private bool isShapeTapped, isShapeMatched;
	
	public ParticleSystem particle;
	/// <summary>
	/// Rises by Time.deltaTime, so the fade takes about one second; resetValues sets it back to 0.
	/// </summary>
	private float fadeValue;
    private AudioSource fxPlayer;
	
	public AudioClip tapSound, notMatchedSound, matchedSound, lvlCompleteSound;
	
	void Start () {
		resetValues();
        fxPlayer = GetComponent<AudioSource>();

		voiceScript = VoiceHelper.GetComponent<PlayVoices>(); 
	}


	public GameObject VoiceHelper;
    private PlayVoices voiceScript;
	void SayHappyVoice() {
		int randPercent = Random.Range(0, 100);
		if(randPercent < talkChance) {
			voiceScript.SpeakMessage(PlayVoiceType.GoodJob);
		}
	}

	void Update () {

		if (fadeValue <= 1f) {
			fadeValue += Time.deltaTime;
			// Always 12 slots whatever the set size, so slots parked at y 9 fade too.
			for(int i = 0; i < 12; i++){
				slides[i].color = new Color(1f, 1f, 1f, fadeValue);
			    shades[i].color = new Color(1f, 1f, 1f, fadeValue);
            }
		}
		
		if (Input.GetMouseButtonDown(0) && CheckIfShapeIsTapped() && !isShapeTapped)
        {
			isShapeTapped = true;
			fxPlayer.clip  = tapSound;
			fxPlayer.Play();
        }
		
		if (isShapeTapped) {
			float screenX = Input.mousePosition.x;
			float screenY = Input.mousePosition.y;
			
			// The held shape follows the pointer offset 40 pixels upward, placed 10 units in front
			// of the camera.
			shapes[idxOfSelectedShapes].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(screenX, screenY + 40f, 10f));
        }
		
		if (Input.GetMouseButtonUp(0)) {
			// isShapeMatched is cleared on every release, so each release is judged on its own.
			if (!isShapeMatched) CheckIfShapeIsMatched();
			isShapeTapped = false;
			isShapeMatched = false;
            idxOfSelectedShapes = 6;
		}
	}

    /// <summary>
    /// A hit counts only when the collider's name is in nameOfShapes and that shape sits below y -1
    /// in the tray. The first such name selects the shape, records its position and scales it to
    /// 1.2. A miss selects the neutral index 6.
    /// </summary>
    private bool CheckIfShapeIsTapped () {
		Ray tapPosition = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit tapObject;

		if (Physics.Raycast(tapPosition, out tapObject)) {
            for(int i = 0; i < numOfShapes; i++)
            {
                if(tapObject.collider.name == nameOfShapes[i] && shapes[i].transform.position.y < -1)
                {
                    idxOfSelectedShapes = i;
                    shapesOldPos = shapes[i].transform.position;
					shapes[i].transform.localScale = new Vector3(1.2f, 1.2f, 0);
					return true;
                }
            }
		}
        idxOfSelectedShapes = 6;
        return false;
	}
    
	/// <summary>
	/// A slot qualifies when the held shape's bounds overlap its shade and neither the shade nor
	/// its cover is visible. Shape s fits slot s or s + 6, so Shape2 (index 1) fits slot 1 or slot
	/// 7. The first fitting slot wins.
	/// </summary>
	private void CheckIfShapeIsMatched () 
	{
		int idxOfShade = 0;
		for (int i = 0; i < numOfShades; i++) 
		{
			if (shapes[idxOfSelectedShapes].renderer.bounds.Intersects(shades[i].renderer.bounds) && 
			    !(shades[i].renderer.isVisible) && !(topSlides[i].renderer.isVisible)) 
			{
                if(idxOfSelectedShapes == i || 
				   idxOfSelectedShapes+6 == i ||
				   idxOfSelectedShapes+12 == i)
                {
				    isShapeMatched = true;
    				
                    idxOfShade = i;
					break;
                }
			}
        }
        // Matched or not, the shape returns to its tray spot at normal size.
        shapes[idxOfSelectedShapes].transform.position = shapesOldPos;
		shapes[idxOfSelectedShapes].transform.localScale = new Vector3(1f, 1f, 0f);

        if(isShapeMatched) 
		{
			numOfMatchedShapes++;
			// Slots 0 and 1 start open, and match n opens slot n + 1. With 6 slots, matches 1 to 4
			// open slots 2 to 5 and match 5 opens none.
			if(numOfMatchedShapes < numOfShades -1)
				topSlides[numOfMatchedShapes+1].gameObject.renderer.enabled = false;

            if(idxOfShade < numOfShades)
            {
			    // Showing the shade marks the slot as filled; once it is drawn, the isVisible test
			    // above rejects later drops there.
			    shades[idxOfShade].gameObject.renderer.enabled = true;
                Vector3 tempPos = shades[idxOfShade].transform.position;
                shades[idxOfShade].transform.position = new Vector3(tempPos.x, tempPos.y, 0.25f);
            }

            fxPlayer.clip = matchedSound;
            fxPlayer.Play();
			SayHappyVoice();
        }

		// Finishing sets 0 to 4 moves to the next set after 3.5 seconds, leaving time for the win
		// sound and particles; finishing the last set leaves for the play-mode scene. Only the
		// release that made the last match finishes the set.
		if(isShapeMatched && numOfMatchedShapes == numOfShades){
            fxPlayer.clip = lvlCompleteSound;
            fxPlayer.Play();
			particle.Play();
			if(currentSet < 5) {
				currentSet++;
				if (currentSet > 5) currentSet = 0;
				// Invoke finds resetLevel by its name string, so renaming that method stops the
				// next set from loading.
				Invoke("resetLevel", 3.5f);
			} else {
				AutoFade.LoadLevel(BabyChooser.GameHome + "_PlayMode", 0.75f, 0.75f, Color.black);
			}
		}
    }
	
	void resetLevel() {
		resetValues();
	}
	
	/// <summary>
	/// Called from Start and, through resetLevel, after each finished set. It parks all 12 slots at
	/// y 9 with shades hidden and covers shown, opens slots 0 and 1, and places only the current
	/// set's slots.
	/// </summary>
	void resetValues() {
		fadeValue = 0;
		numOfMatchedShapes = 0;
        // Starts at the neutral index, unless a shape is still held over the reset.
        if (!isShapeTapped) idxOfSelectedShapes = 6;
		numOfShades = shapeSets[currentSet];

        // Depths per slot: slides at z 1, covers at z 0.25, and shades at z 0 until a match moves
        // them to 0.25.
        for(int i = 0; i < 12; i++)
        {
        	slides[i].transform.position = new Vector3(0f, 9f, 1f);
			shades[i].transform.position = new Vector3(0f, 9f, 0f);
			topSlides[i].transform.position = new Vector3(0f, 9f, 0.25f);
			slides[i].color = new Color(1f, 1f, 1f, 0f);
			shades[i].color = new Color(1f, 1f, 1f, 0f);
			topSlides[i].gameObject.renderer.enabled = true;
			shades[i].gameObject.renderer.enabled = false;
        }

		topSlides[0].gameObject.renderer.enabled = false;
		topSlides[1].gameObject.renderer.enabled = false;

        // Each block puts a slide, shade and cover on each grid spot, with slot numbers scattered
        // over the spots 1.5 units apart. Slot j takes shape j mod 6, so this layout decides where
        // each shape must go. Set 0 is one row at y 1.5, with slot 1 on the left and slot 0 on the
        // right.
        if(currentSet == 0)
        {
			slides[1].transform.position = new Vector3(-1.5f, 1.5f, 1f);
			shades[1].transform.position = new Vector3(-1.5f, 1.5f, 0f);
			slides[2].transform.position = new Vector3(0f, 1.5f, 1f);
			shades[2].transform.position = new Vector3(0f, 1.5f, 0f);
			slides[0].transform.position = new Vector3(1.5f, 1.5f, 1f);
			shades[0].transform.position = new Vector3(1.5f, 1.5f, 0f);
			
			topSlides[1].transform.position = new Vector3(-1.5f, 1.5f, 0.25f);
			topSlides[2].transform.position = new Vector3(0f, 1.5f, 0.25f);
			topSlides[0].transform.position = new Vector3(1.5f, 1.5f, 0.25f);
        }
        else if(currentSet == 1)
        {
			// Set 1 is a 2 by 2 grid, with columns at x -0.75 and 0.75 and rows at y 0.5 and 2.
			slides[2].transform.position = new Vector3(-0.75f, 0.5f, 1f);
			shades[2].transform.position = new Vector3(-0.75f, 0.5f, 0f);
			slides[1].transform.position = new Vector3(0.75f, 0.5f, 1f);
			shades[1].transform.position = new Vector3(0.75f, 0.5f, 0f);
			slides[0].transform.position = new Vector3(-0.75f, 2f, 1f);
			shades[0].transform.position = new Vector3(-0.75f, 2f, 0f);
			slides[3].transform.position = new Vector3(0.75f, 2f, 1f);
			shades[3].transform.position = new Vector3(0.75f, 2f, 0f);
			
			topSlides[2].transform.position = new Vector3(-0.75f, 0.5f, 0.25f);
			topSlides[1].transform.position = new Vector3(0.75f, 0.5f, 0.25f);
			topSlides[0].transform.position = new Vector3(-0.75f, 2f, 0.25f);
			topSlides[3].transform.position = new Vector3(0.75f, 2f, 0.25f);
        } 
        else if(currentSet == 2)
		{
			// Set 2 has three columns at x -1.5, 0 and 1.5, in rows at y 0.5 and 2.
			slides[4].transform.position = new Vector3(-1.5f, 0.5f, 1f);
			shades[4].transform.position = new Vector3(-1.5f, 0.5f, 0f);
			slides[2].transform.position = new Vector3(0f, 0.5f, 1f);
			shades[2].transform.position = new Vector3(0f, 0.5f, 0f);
			slides[1].transform.position = new Vector3(1.5f, 0.5f, 1f);
			shades[1].transform.position = new Vector3(1.5f, 0.5f, 0f);
			
			slides[5].transform.position = new Vector3(-1.5f, 2f, 1f);
			shades[5].transform.position = new Vector3(-1.5f, 2f, 0f);
			slides[0].transform.position = new Vector3(0f, 2f, 1f);
			shades[0].transform.position = new Vector3(0f, 2f, 0f);
			slides[3].transform.position = new Vector3(1.5f, 2f, 1f);
			shades[3].transform.position = new Vector3(1.5f, 2f, 0f);
			
			topSlides[4].transform.position = new Vector3(-1.5f, 0.5f, 0.25f);
			topSlides[2].transform.position = new Vector3(0f, 0.5f, 0.25f);
			topSlides[1].transform.position = new Vector3(1.5f, 0.5f, 0.25f);
			topSlides[5].transform.position = new Vector3(-1.5f, 2f, 0.25f);
			topSlides[0].transform.position = new Vector3(0f, 2f, 0.25f);
			topSlides[3].transform.position = new Vector3(1.5f, 2f, 0.25f);
		}
        else if(currentSet == 3)
        {
			// Set 3 has four columns from x -2.25 to 2.25, in two rows.
			slides[3].transform.position = new Vector3(-2.25f, 0.5f, 1f);
			shades[3].transform.position = new Vector3(-2.25f, 0.5f, 0f);
			slides[1].transform.position = new Vector3(-0.75f, 0.5f, 1f);
			shades[1].transform.position = new Vector3(-0.75f, 0.5f, 0f);
			slides[0].transform.position = new Vector3(0.75f, 0.5f, 1f);
			shades[0].transform.position = new Vector3(0.75f, 0.5f, 0f);
			slides[5].transform.position = new Vector3(2.25f, 0.5f, 1f);
			shades[5].transform.position = new Vector3(2.25f, 0.5f, 0f);
			
			slides[7].transform.position = new Vector3(-2.25f, 2f, 1f);
			shades[7].transform.position = new Vector3(-2.25f, 2f, 0f);
			slides[4].transform.position = new Vector3(-0.75f, 2f, 1f);
			shades[4].transform.position = new Vector3(-0.75f, 2f, 0f);
			slides[2].transform.position = new Vector3(0.75f, 2f, 1f);
			shades[2].transform.position = new Vector3(0.75f, 2f, 0f);
			slides[6].transform.position = new Vector3(2.25f, 2f, 1f);
			shades[6].transform.position = new Vector3(2.25f, 2f, 0f);
			
			topSlides[3].transform.position = new Vector3(-2.25f, 0.5f, 0.25f);
			topSlides[1].transform.position = new Vector3(-0.75f, 0.5f, 0.25f);
			topSlides[0].transform.position = new Vector3(0.75f, 0.5f, 0.25f);
			topSlides[5].transform.position = new Vector3(2.25f, 0.5f, 0.25f);
			topSlides[7].transform.position = new Vector3(-2.25f, 2f, 0.25f);
			topSlides[4].transform.position = new Vector3(-0.75f, 2f, 0.25f);
			topSlides[2].transform.position = new Vector3(0.75f, 2f, 0.25f);
			topSlides[6].transform.position = new Vector3(2.25f, 2f, 0.25f);
        }
        else if(currentSet == 4)
        {
			// Set 4 has five columns from x -3 to 3, in two rows.
			slides[0].transform.position = new Vector3(-3f, 0.5f, 1f);
			shades[0].transform.position = new Vector3(-3f, 0.5f, 0f);
			slides[8].transform.position = new Vector3(-1.5f, 0.5f, 1f);
			shades[8].transform.position = new Vector3(-1.5f, 0.5f, 0f);
			slides[4].transform.position = new Vector3(0f, 0.5f, 1f);
			shades[4].transform.position = new Vector3(0f, 0.5f, 0f);
			slides[5].transform.position = new Vector3(1.5f, 0.5f, 1f);
			shades[5].transform.position = new Vector3(1.5f, 0.5f, 0f);
			slides[2].transform.position = new Vector3(3f, 0.5f, 1f);
			shades[2].transform.position = new Vector3(3f, 0.5f, 0f);
			
			slides[9].transform.position = new Vector3(-3f, 2f, 1f);
			shades[9].transform.position = new Vector3(-3f, 2f, 0f);
			slides[1].transform.position = new Vector3(-1.5f, 2f, 1f);
			shades[1].transform.position = new Vector3(-1.5f, 2f, 0f);
			slides[6].transform.position = new Vector3(0f, 2f, 1f);
			shades[6].transform.position = new Vector3(0f, 2f, 0f);
			slides[7].transform.position = new Vector3(1.5f, 2f, 1f);
			shades[7].transform.position = new Vector3(1.5f, 2f, 0f);
			slides[3].transform.position = new Vector3(3f, 2f, 1f);
			shades[3].transform.position = new Vector3(3f, 2f, 0f);
			
			topSlides[0].transform.position = new Vector3(-3f, 0.5f, 0.25f);
			topSlides[8].transform.position = new Vector3(-1.5f, 0.5f, 0.25f);
			topSlides[4].transform.position = new Vector3(0f, 0.5f, 0.25f);
			topSlides[5].transform.position = new Vector3(1.5f, 0.5f, 0.25f);
			topSlides[2].transform.position = new Vector3(3f, 0.5f, 0.25f);
			topSlides[9].transform.position = new Vector3(-3f, 2f, 0.25f);
			topSlides[1].transform.position = new Vector3(-1.5f, 2f, 0.25f);
			topSlides[6].transform.position = new Vector3(0f, 2f, 0.25f);
			topSlides[7].transform.position = new Vector3(1.5f, 2f, 0.25f);
			topSlides[3].transform.position = new Vector3(3f, 2f, 0.25f);
        }
		else if(currentSet == 5)
        {
			// Set 5 has four columns in three rows at y -0.3, 1.2 and 2.7; slot 10 takes shape 4
			// and slot 11 takes shape 5.
			slides[3].transform.position = new Vector3(-2.25f, -0.3f, 1f);
			shades[3].transform.position = new Vector3(-2.25f, -0.3f, 0f);
			slides[10].transform.position = new Vector3(-0.75f, -0.3f, 1f);
			shades[10].transform.position = new Vector3(-0.75f, -0.3f, 0f);
			slides[0].transform.position = new Vector3(0.75f, -0.3f, 1f);
			shades[0].transform.position = new Vector3(0.75f, -0.3f, 0f);
			slides[8].transform.position = new Vector3(2.25f, -0.3f, 1f);
			shades[8].transform.position = new Vector3(2.25f, -0.3f, 0f);
			
			slides[11].transform.position = new Vector3(-2.25f, 1.2f, 1f);
			shades[11].transform.position = new Vector3(-2.25f, 1.2f, 0f);
			slides[2].transform.position = new Vector3(-0.75f, 1.2f, 1f);
			shades[2].transform.position = new Vector3(-0.75f, 1.2f, 0f);
			slides[5].transform.position = new Vector3(0.75f, 1.2f, 1f);
			shades[5].transform.position = new Vector3(0.75f, 1.2f, 0f);
			slides[7].transform.position = new Vector3(2.25f, 1.2f, 1f);
			shades[7].transform.position = new Vector3(2.25f, 1.2f, 0f);
			
			slides[1].transform.position = new Vector3(-2.25f, 2.7f, 1f);
			shades[1].transform.position = new Vector3(-2.25f, 2.7f, 0f);
			slides[9].transform.position = new Vector3(-0.75f, 2.7f, 1f);
			shades[9].transform.position = new Vector3(-0.75f, 2.7f, 0f);
			slides[4].transform.position = new Vector3(0.75f, 2.7f, 1f);
			shades[4].transform.position = new Vector3(0.75f, 2.7f, 0f);
			slides[6].transform.position = new Vector3(2.25f, 2.7f, 1f);
			shades[6].transform.position = new Vector3(2.25f, 2.7f, 0f);
			
			topSlides[3].transform.position = new Vector3(-2.25f, -0.3f, 0.25f);
			topSlides[10].transform.position = new Vector3(-0.75f, -0.3f, 0.25f);
			topSlides[0].transform.position = new Vector3(0.75f, -0.3f, 0.25f);
			topSlides[8].transform.position = new Vector3(2.25f, -0.3f, 0.25f);
			topSlides[11].transform.position = new Vector3(-2.25f, 1.2f, 0.25f);
			topSlides[2].transform.position = new Vector3(-0.75f, 1.2f, 0.25f);
			topSlides[5].transform.position = new Vector3(0.75f, 1.2f, 0.25f);
			topSlides[7].transform.position = new Vector3(2.25f, 1.2f, 0.25f);
			topSlides[1].transform.position = new Vector3(-2.25f, 2.7f, 0.25f);
			topSlides[9].transform.position = new Vector3(-0.75f, 2.7f, 0.25f);
			topSlides[4].transform.position = new Vector3(0.75f, 2.7f, 0.25f);
			topSlides[6].transform.position = new Vector3(2.25f, 2.7f, 0.25f);
        }
	}

    void RetryMiniGame() {
        // Reloads whichever scene is currently loaded.
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Goes to the same scene that finishing the last set loads.
    /// </summary>
    void ExitMiniGame() {
        AutoFade.LoadLevel(BabyChooser.GameHome + "_PlayMode", 0.75f, 0.75f, Color.black);
    }
}
