/*
 * Runs a connect-the-dots puzzle in which each puzzle object holds a hidden picture as child 0 and
 * numbered dots as child 1. Touches reported through DotTouchStart must arrive in dot order. Each
 * accepted dot extends a Vectrosity line in screen coordinates, and Update stretches a loose
 * segment from the last dot to the pointer. Once every dot is touched, touching dot 0 again ends
 * the puzzle, erases the line and fades the picture in.
 */
using UnityEngine;
using Vectrosity;

public class JoinDots : MonoBehaviour {
	/// <summary>
	/// Percent chance of spoken praise per connection: Random.Range(0, 100) gives 0 to 99, so 10
	/// means about one in ten.
	/// </summary>
	private const int talkChance = 10;
	public GameObject DotMarker;
	public GameObject[] PuzzleList;
	public ParticleSystem WinEffect;

	public Material lineMat;
	public AudioClip lineConnect;
	public AudioClip Win;
	AudioSource fxPlayer;

	public GameObject VoiceHelper;
    private PlayVoices voiceScript;

	void SayHappyVoice() {
		int randPercent = Random.Range(0, 100);
		if(randPercent < talkChance) {
			voiceScript.SpeakMessage(PlayVoiceType.GoodJob);
		}
	}

	/// <summary>
	/// Size of the point buffer. Update writes slot index + 1, and index reaches lastDot + 1, so a
	/// puzzle can hold at most 48 dots (lastDot 47 writes slot 49).
	/// </summary>
	int maxPoints = 50;

	float lineWidth = 4f;
    /// <summary>
    /// Alpha is added per frame, not per second, so the picture's fade-in takes 100 frames.
    /// </summary>
    float fadeValIncrement = 0.01f;
    /// <summary>
    /// The connection sound plays before the pitch rises, so the tenth connection sound plays at
    /// pitch 1.45.
    /// </summary>
    float pitchChange = 0.05f;


	/// <summary>
	/// index is both the next dot number expected and the last filled slot of linePoints; lastDot
	/// is the highest dot number.
	/// </summary>
	int index, lastDot;

	GameObject prvDot, currDot, PuzzleImage, DotsListObj;
	Transform[] DotList;

	int PuzzleIndex;

	VectorLine line;
	Vector2 originalPos;
	/// <summary>
	/// Slot k, counting from 1, holds dot k - 1 and the slot after the last dot holds the pointer,
	/// so slot 0 is never written and minDrawIndex is 1.
	/// </summary>
	Vector2[] linePoints;
    float fadeVal;
    tk2dSprite imageToAnimate;
    bool showAnimation = false;

	void Start() {
		PuzzleIndex = 0;
		fxPlayer = GetComponent<AudioSource>();
		voiceScript = VoiceHelper.GetComponent<PlayVoices>(); 
		foreach (GameObject item in PuzzleList)
		{
			item.SetActive(false);
		}
		LoadPuzzle();


        linePoints = new Vector2[maxPoints];
        line = new VectorLine("DrawnLine", linePoints, lineMat, lineWidth, LineType.Continuous, 
                Joins.Weld);

		line.minDrawIndex = 1;
		line.Draw();
	}

	void LoadPuzzle() {
		PuzzleList[PuzzleIndex].SetActive(true);
		
		index = 0;
		fxPlayer.pitch = 1f;
		prvDot = currDot = null;

		PuzzleImage = PuzzleList[PuzzleIndex].transform.GetChild(0).gameObject;
		DotsListObj = PuzzleList[PuzzleIndex].transform.GetChild(1).gameObject;
		ListChild(DotsListObj);
		PuzzleImage.SetActive(false);
		DotMarker.gameObject.SetActive(true);
		ShowCurrentDot();
	}
	
	/// <summary>
	/// Out-of-order touches are ignored. After the last dot, a touch on dot 0 does not advance
	/// index and ends the puzzle, which erases the line at once.
	/// </summary>
	public void DotTouchStart(GameObject msg, int dotNum) {
		if(dotNum == index) {
			index++;
			prvDot = currDot;
			currDot = msg;
			ShowCurrentDot();
			DrawLine();
		} else if(index > lastDot && dotNum == 0) {
			prvDot = currDot;
			currDot = msg;
			DrawLine(true);
		}
	}

	void Update() {
		if(currDot != null) {
			Vector2 mPos = transform.InverseTransformPoint(Input.mousePosition);
			linePoints[index+1] = mPos;
			line.maxDrawIndex = index + 1;
			line.Draw();
		} else {
			line.maxDrawIndex = index;
			line.Draw();
		}

        if(showAnimation) {
            if(fadeVal < 1f) {
                fadeVal += fadeValIncrement;
                imageToAnimate.color = new Color(1f, 1f, 1f, fadeVal);
            } else {
                fadeVal = 1f;
                imageToAnimate.color = new Color(1f, 1f, 1f, fadeVal);
                showAnimation = false;
            }
        }
    }
    
    void EraseLine() {
        line.ZeroPoints();
        index = 0;
        line.Draw();
        index = 0;
    }

    void DrawLine(bool lastDot = false) {
        if(prvDot != null) {
            linePoints[index - 1] = Camera.main.WorldToScreenPoint(prvDot.transform.position);
            if(lastDot != true) {
                fxPlayer.clip = lineConnect;
                fxPlayer.Play();
				SayHappyVoice();
                fxPlayer.pitch += pitchChange;
            }
        }

        linePoints[index] = Camera.main.WorldToScreenPoint(currDot.transform.position);

        line.maxDrawIndex = index;
        line.Draw();

        if(lastDot) {
            EndPuzzle(true);
        }
    }

    public void ExitMiniGame() {
        EraseLine();
        AutoFade.LoadLevel(BabyChooser.GameHome + "_BedRoom", 0.75f, 0.75f, Color.black);
    }


    
    /// <summary>
    /// DotList is filled by each child's Dot.myIndex rather than by child order, so the myIndex
    /// values must be distinct and lie from 0 to childCount - 1.
    /// </summary>
    void ListChild(GameObject obj) {
        DotList = new Transform[obj.transform.childCount];
        int ChildNum = 0;
        lastDot = 0;
        for(int cnt = 0; cnt < DotList.Length; cnt++) {
            ChildNum = obj.transform.GetChild(cnt).gameObject.GetComponent<Dot>().myIndex;
            DotList[ChildNum] = obj.transform.GetChild(cnt);
            if(ChildNum > lastDot) {
                lastDot = ChildNum;
            }
        }

    }

    void ShowCurrentDot() {
        if(index <= lastDot) {
            DotMarker.transform.position = DotList[index].position;
        } else if(index == lastDot+1) {
            // Once all dots are touched, the marker returns to dot 0 to show where the figure
            // closes.
            DotMarker.transform.position = DotList[0].position;
        }
    }

    void EndAnimation(tk2dSprite image) {
        image.color = new Color(1f, 1f, 1f, 0);
        fadeVal = 0f;
        imageToAnimate = image;
        showAnimation = true;
    }
    /// <summary>
    /// A solved puzzle stays active with its picture shown. An abandoned one gets its dots and
    /// picture switched back on and its root switched off, ready for a later LoadPuzzle.
    /// </summary>
    void EndPuzzle(bool puzzleSolved) {
        EraseLine();
        fxPlayer.pitch = 1f;

        currDot = prvDot = null;

        if(puzzleSolved) {
            if(WinEffect != null) {
                WinEffect.Play();
                fxPlayer.clip = Win;
                fxPlayer.Play();
			}

            DotsListObj.SetActive(false);
            PuzzleImage.SetActive(true);
            EndAnimation(PuzzleImage.GetComponents<tk2dSprite>()[0]);
        
            
        } else {
            DotsListObj.SetActive(true);
            PuzzleImage.SetActive(true);
            PuzzleList[PuzzleIndex].SetActive(false);
        }

        DotMarker.gameObject.SetActive(false);
    }

	void PrvPuzzle() {
        EndPuzzle(false);
		PuzzleIndex--;
		if(PuzzleIndex < 0) {
			PuzzleIndex = PuzzleList.Length - 1;
		}
		LoadPuzzle();
	}

	void NextPuzzle() {
		EndPuzzle(false);
		PuzzleIndex++;
		if(PuzzleIndex >= PuzzleList.Length) {
			PuzzleIndex = 0;
		}
		LoadPuzzle();
	}

} // class 
