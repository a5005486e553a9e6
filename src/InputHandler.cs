/*
 * Turns mouse or single-touch input into click, hold, swipe and release callbacks for subclasses,
 * and can drag a held object. Each frame, Update chooses touch or mouse by platform. The first
 * frame of contact calls Clicked, which raycasts for a target and calls OnClick. Later frames call
 * TouchAndHold, which moves itemHolding under the pointer. When contact ends, TouchEnded calls
 * OnTouchEnded and snaps the held item back to OldPosition.
 */
using UnityEngine;

public class InputHandler : MonoBehaviour {

    [HideInInspector] public GameObject itemHolding;
    /// <summary>
    /// swiping marks that a moving frame has been seen, and eventSent limits each swipe to one
    /// OnSwiped until movement stops. isTouching separates the first frame of contact from later
    /// frames.
    /// </summary>
    bool swiping, eventSent, isMobile, isTouching;
    /// <summary>
    /// A subclass must set OldPosition when it picks up itemHolding, because on release the item is
    /// moved back there, including its z.
    /// </summary>
    [HideInInspector] public Vector3 OldPosition = Vector3.zero;
    float TouchPosX, TouchPosY;
    Vector2 lastPosition = Vector2.zero;

    bool up,down,left,right;
    public bool Up {
        get { return up; }
    }

    public bool Down{
        get { return down; }
    }

    public bool Left {
        get { return left; }
    }

    public bool Right {
        get { return right; }
    }

	
    void Start()
    {
        RuntimePlatform Platform = Application.platform;
        if (Platform == RuntimePlatform.Android || Platform == RuntimePlatform.IPhonePlayer)
         {
            isMobile = true;
        }

        OnStart();
	}

    void Update()
    {
        if (isMobile)
        {
            if (Input.touchCount > 0)
            {
                HandleTouchEvent();
            }
            else
            {
                TouchEnded();
            }
        }
        else
        {
            if (Input.GetMouseButton(0))
            {
                HandleClickEvent();
            }
            else
            {
                TouchEnded();
            }
        }
    }

    public void TouchEnded()
    {
        isTouching = false;
        if (itemHolding != null)
        {
            // OnTouchEnded runs before the item is moved back and itemHolding is cleared, so an
            // override can still read the held item at its dropped position.
            OnTouchEnded();
            ReturnToPlace(itemHolding);
            itemHolding = null;
        }
    }

    void ReturnToPlace(GameObject itemHolding)
    {
        itemHolding.transform.position = OldPosition;
    }

    void Swiped(Vector2 pos)
    {
        findSwipeDirection(pos);
        GameObject target = null;
        if(isMobile)
        {
            target = checkTouch(Input.GetTouch(0).position);
        }
        else
        {
            target = checkTouch(Input.mousePosition);
        }

        OnSwiped(target);
    }

    public void Clicked()
    {
        isTouching = true;
        GameObject target = null;
        if (isMobile)
        {
            target = checkTouch(Input.GetTouch(0).position);
        }
        else
        {
            target = checkTouch(Input.mousePosition);
        }

        OnClick(target);
    }

    public void MoveItemHold()
    {
        if (itemHolding != null)
        {
            var touchpos = Camera.main.ScreenToWorldPoint(new Vector2(TouchPosX,TouchPosY));
            itemHolding.transform.position = new Vector3(touchpos.x, touchpos.y, -10);
        }
    }

    void TouchAndHold()
    {
        MoveItemHold();
        OnTouchAndHold();
    }

    void HandleTouchEvent()
    {
        TouchPosX = Input.GetTouch(0).position.x;
        TouchPosY = Input.GetTouch(0).position.y;

        // A held item turns off swipe detection. On the first moving frame the method records
        // lastPosition and returns early, so neither Clicked nor TouchAndHold runs on that frame.
        // The next moving frame fires one swipe.
        if (Input.GetTouch(0).deltaPosition.sqrMagnitude != 0 && itemHolding == null)
        {
            if (!swiping)
            {
                swiping = true;
                lastPosition = Input.GetTouch(0).position;
                return;
            }

            if (!eventSent)
            {
                Swiped(Input.GetTouch(0).position);
                eventSent = true;

            }
            lastPosition = Input.GetTouch(0).position;
        }
        else
        {
            swiping = false;
            eventSent = false;
        }

        if(!isTouching)
        {
            Clicked();
        }
        else
        {
            TouchAndHold();
        }
    }

    void HandleClickEvent()
    {
        TouchPosX = Input.mousePosition.x;
        TouchPosY = Input.mousePosition.y;

        // Unlike the touch path, this delta is measured from lastPosition, which changes only
        // while swiping. A press at a new spot therefore usually counts as movement on its first
        // frame, and that frame is spent arming a swipe.
        if (FindMouseMoveDelta().sqrMagnitude != 0 && itemHolding == null)
        {
            if (!swiping)
            {
                swiping = true;
                lastPosition = Input.mousePosition;
                return;
            }

            if (!eventSent)
            {
                Swiped(Input.mousePosition);
                eventSent = true;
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

        if (!isTouching)
        {
            Clicked();
        }
        else
        {
            TouchAndHold();
        }
    }

    Vector2 FindMouseMoveDelta(){
        return (Vector2)Input.mousePosition - lastPosition;
    }

    void findSwipeDirection(Vector2 pos)
    {
        Vector2 det = pos - lastPosition;
        // The dominant axis decides, and equal magnitudes count as vertical. For example, a drag
        // of (30, -50) sets up false and down true, and leaves left and right as they were.
        if (Mathf.Abs(det.x) > Mathf.Abs(det.y))
        {
                right = (det.x > 0) ? true : false;
                left = !right;

        }
        else
        {
                up = (det.y > 0) ? true : false;
                down = !up;
        }

    }

    GameObject checkTouch(Vector3 pos)
    {
        var ray = Camera.main.ScreenPointToRay(pos);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            return hit.transform.gameObject;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Every axis scale becomes 1 or -1, so any other scale magnitude is lost. For example, after a
    /// left swipe, with up false, the scale is (-1, -1, 1).
    /// </summary>
    void FaceSwipeDiration(GameObject target)
    {
        int Nx = -1;
        int Ny = -1;
        if (up)
        {
            Ny = 1;
        }
        if (right)
        {
            Nx = 1;
        }
        target.transform.localScale = new Vector3(Nx, Ny, 1);
    }

    //on click extend this method
    public virtual void OnClick(GameObject item){}

    //on touch and hold extend this method
    public virtual void OnTouchAndHold(){}

    //on touch ended extend this method
    public virtual void OnTouchEnded(){}

    public virtual void OnStart(){}

    public virtual void OnSwiped(GameObject item)
    {
    }
}
