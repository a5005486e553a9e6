/*
 * Shows a picture book as the frames of a sprite clip, turns pages on horizontal swipes and plays
 * a narration clip for each page. Start takes the book name from KeepThisValue, counts the pages
 * as the clip's frames and picks the matching narration array. A swipe only sets NextPage and asks
 * PageControll to play the turn. The page actually changes when ChangePage is called, which shows
 * the frame, updates the label and schedules narration one second later.
 */
using UnityEngine;

public class SwapableBook : MonoBehaviour {

    public GameObject BookHolder;

    /// <summary>
    /// Speak indexes these arrays by page, so the array chosen for a book needs one clip for each
    /// frame of that book's clip.
    /// </summary>
    public AudioClip[] Book1Clip, Book2Clip, Book3Clip;
    AudioClip[] MessageClip;


    AudioSource fxPlayer;
    bool swiping, eventSent;
    bool Left, Right;
    Vector2 lastPosition;

    bool isMobile;

    tk2dSpriteAnimator Book;

    int TotalPages;
    int CurrentPage, NextPage;

    public GameObject PageControll;
    public tk2dTextMesh PageNumber;

	// Use this for initialization
	void Start () 
    {
        RuntimePlatform Platform = Application.platform;
        if (Platform == RuntimePlatform.Android || Platform == RuntimePlatform.IPhonePlayer)
        {
            isMobile = true;
        }

        fxPlayer = GetComponent<AudioSource>();

        Book = BookHolder.GetComponent<tk2dSpriteAnimator>();
        // Play followed by StopAndResetFrame selects the book's clip and holds it on its first
        // frame, which is page 0.
        TotalPages = Book.GetClipByName(KeepThisValue.BookName).frames.Length;
        Book.Play(KeepThisValue.BookName);
        Book.StopAndResetFrame();
        CurrentPage = NextPage = 0;
        MessageClip = ChooseClips();
        Invoke("Speak", 1f);

        PageNumber.text = string.Empty;
  
	}

    AudioClip[] ChooseClips()
    {
        AudioClip[] MessageClip;
        // Any book name other than Book2 or Book3 uses Book1Clip.
        switch (KeepThisValue.BookName)
        {
            case "Book2":
                MessageClip = Book2Clip;
                break;
            case "Book3":
                MessageClip = Book3Clip;
                break;
            default:
                MessageClip = Book1Clip;
                break;
        }

        return MessageClip;
    }

    void Speak()
    { // play bg story
        fxPlayer.clip = MessageClip[CurrentPage];
        fxPlayer.Play();
    }

	// Update is called once per frame
	void Update () {

        if (isMobile)
        {
            if (Input.touchCount == 0)
            {
                return;
            }
            // A swipe is detected over two frames. The first moving frame records lastPosition and
            // returns, the next moving frame fires one swipe, and a still frame arms detection
            // again.
            if (Input.GetTouch(0).deltaPosition.sqrMagnitude != 0)
            {
                if (!swiping)
                {
                    swiping = true;
                    lastPosition = Input.GetTouch(0).position;
                    return;
                }

                if (!eventSent)
                {
                    findSwipeDirection(Input.GetTouch(0).position);
                    Swiped();
                    eventSent = true;

                }
                lastPosition = Input.GetTouch(0).position;
            }
            else
            {
                swiping = false;
                eventSent = false;
            }
        }
        else
        {
            if (!Input.GetMouseButton(0))
            {
                return;
            }

            // lastPosition changes only while swiping, so the first pressed frame at a new spot
            // usually counts as movement and arms a swipe.
            if (FindMouseMoveDelta().sqrMagnitude != 0)
            {
                if (!swiping)
                {
                    swiping = true;
                    lastPosition = Input.mousePosition;
                    return;
                }

                if (!eventSent)
                {
                    findSwipeDirection(Input.mousePosition);
                    eventSent = true;
                    Swiped();
                    
                }
                else
                {
                    lastPosition = Input.mousePosition;
                }
            }
            else
            {
                swiping = false;
                eventSent = false;
            }
        }

     
	}

    #region swipe

    Vector2 FindMouseMoveDelta()
    {
        return (Vector2)Input.mousePosition - lastPosition;
    }


    /// <summary>
    /// Only a mainly horizontal drag changes Left and Right. For example, a drag of (10, -40)
    /// leaves both as the last horizontal drag set them, and Swiped then acts on those values.
    /// </summary>
    void findSwipeDirection(Vector2 pos)
    {
        Vector2 det = pos - lastPosition;
        if (Mathf.Abs(det.x) > Mathf.Abs(det.y))
        {
            Right = (det.x > 0) ? true : false;
            Left = !Right;
        }
        
    }

    /// <summary>
    /// Left goes forward and right goes back. NextPage is tested, not CurrentPage, so a swipe
    /// during a turn compares against the pending page; a swipe back during a turn stays within
    /// the pages. For example, with 5 pages a left swipe at index 4 leaves the book.
    /// </summary>
    void Swiped()
    {
        if (Left)
        {
            if (NextPage == TotalPages - 1)
            {
                ExitMiniGame();
                return;
            }

            NextPage = Mathf.Min(CurrentPage + 1, TotalPages - 1);
            PageControll.SendMessage("StartEffect", PageMode.TurnLeft);
        }
        else if (Right)
        {
            if (NextPage == 0)
            {
                return;
            }

            NextPage = Mathf.Max(CurrentPage - 1, 0);
            PageControll.SendMessage("StartEffect", PageMode.TurnRight);
        }

        // Narration stops only when a turn was requested, and the two early returns above leave it
        // playing.
        if (Left || Right) fxPlayer.Stop();
        
    }
    #endregion

    //dipanggil ketika turning page selesai ! dari animation event !
    public void ChangePage()
    {
        // Commits the pending turn. Index 0 shows no label and any other index shows itself, so
        // index 3 shows "3".
        CurrentPage = NextPage;
        Book.SetFrame(CurrentPage);
        
        Invoke("Speak", 1f);
        //text page
        if (NextPage == 0)
        {
            PageNumber.text = string.Empty;
        }
        else
        {
            PageNumber.text = NextPage.ToString();
        }
    }

    void ExitMiniGame()
    {
        AutoFade.LoadLevel(BabyChooser.GameHome + "_BedRoom", 0.75f, 0.75f, Color.black);
    }

    void ReplayAudio()
    {
        Speak();
    }
}
