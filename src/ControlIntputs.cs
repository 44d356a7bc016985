/*
 * Turns touch input from Unity's Input into game actions. Each frame, Update raycasts every touch
 * into the scene and calls HasPressed on any IToucheable it hits. Other scripts poll the public
 * methods for taps, swipes, ended touches and drag force. GetSwipe keeps its list of TouchInfo
 * entries across calls, so it must be polled every frame for a touch to be followed from its Began
 * phase to its end. GetTapsOnScreen adds to a counter that keeps growing until ResetTouchCount is
 * called.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControlIntputs : MonoBehaviour
{
    Vector3 objectPos;
    Vector3 mouseDir;
    Vector3 touchPos;
    float angle;

    /// <summary>
    /// Drag length, in hundreds of pixels, that gives full force; CalculateForce divides by it and
    /// caps the result at 1.
    /// </summary>
    float maxDistanceFinger = 1.8f;

    Vector2[] touchInitialPositions = new Vector2[10]; // Can record up to 10 touches
    Vector2[] touchFinalPositions = new Vector2[10];       // at the same time
    /// <summary>
    /// Touches seen beginning in GetSwipe that have not yet produced a swipe; kept between calls.
    /// </summary>
    List<TouchInfo> listOfTouches = new List<TouchInfo>();

    /// <summary>
    /// Running count of Began touches; only ResetTouchCount sets it back to zero.
    /// </summary>
    int numberOfTouchs;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                GetTouch(touch.position, touch.fingerId);
            }
        }

    }

    /// <summary>
    /// Casts a 3D ray from the main camera through the screen point; only the first collider hit is
    /// checked, and only if it carries an IToucheable component.
    /// </summary>
    void GetTouch(Vector2 screenPosition, int fingerId)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPosition);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            IToucheable toucheable = hit.collider.gameObject.GetComponent<IToucheable>();

            if (toucheable != null)
            {
                toucheable.HasPressed(fingerId);
            }
        }
    }

    /// <summary>
    /// True only when the finger is among this frame's touches in its Ended or Canceled phase; a
    /// finger already gone from Input.touches gives false.
    /// </summary>
    public bool HasStopedTouching(int fingerID)
    {
        foreach (Touch touch in Input.touches)
        {
            if (touch.fingerId == fingerID)
            {
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public void ControlForceAngleIndicator(int fingerID, GameObject indicator, GameObject baseObject, Vector2 initialPosTouch, bool isBowAndArrow)
    {
        // Array.Find returns a default Touch, at position zero, when no touch has this finger id.
        touchPos = System.Array.Find(Input.touches, touch => touch.fingerId == fingerID).position;
        objectPos = Camera.main.WorldToScreenPoint(baseObject.transform.position);

        // Only touches more than ten pixels left of the object's screen point update the
        // indicator; others return before any change.
        if (touchPos.x > objectPos.x - 10)
            return;

        touchPos.x = touchPos.x - objectPos.x;
        touchPos.y = touchPos.y - objectPos.y;
        mouseDir = touchPos - baseObject.transform.position;
        // Since the touch lies to the left of the object, this angle falls between 90 and 180 or
        // between -180 and -90.
        angle = Mathf.Atan2(touchPos.y, touchPos.x) * Mathf.Rad2Deg;

        //indicator
        if (isBowAndArrow)
        {
            // Rotation is applied only near the horizontal: an angle of 160 gives -20, above -30,
            // so z becomes -20; -150 gives -330, below -315, so z becomes -330; 120 gives -60 and
            // leaves the rotation unchanged.
            if (-(180 - angle) > -30) //30 graus
            {
                indicator.transform.localEulerAngles = new Vector3(0, 0, -(180 - angle));
            }

            if (-(180 - angle) < -315)
            {
                indicator.transform.localEulerAngles = new Vector3(0, 0, -(180 - angle));
            }
        }

        // Force from 0 to 1 stretches the indicator along its local x axis.
        indicator.transform.localScale = new Vector3(CalculateForce(fingerID, baseObject, initialPosTouch), 1, 1);

    }

    private float CalculateForce(int id, GameObject baseObj, Vector2 initialPos)
    {
        Vector2 currentPos = System.Array.Find(Input.touches, touch => touch.fingerId == id).position;

        //find the distance of the drag
        float tempPercentage = Vector3.Magnitude(initialPos - currentPos) / 100;

        // A 90 pixel drag gives 0.9, and 0.9 / 1.8 = 0.5; a 200 pixel drag gives 2 / 1.8, above 1,
        // so it is capped to 1.
        if (tempPercentage / maxDistanceFinger > 1)
        {
            return 1;
        }
        
        return tempPercentage / maxDistanceFinger;
    }

    public int GetTapsOnScreen()
    {
        // Counts every touch in its Began phase this frame, so calling it twice in one frame
        // counts the same touches twice.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                numberOfTouchs++;
            }
        }

        return numberOfTouchs;
    }

    public Swipe GetSwipe(bool waitFinished)
    {
        Swipe swipe = null;
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                touchInitialPositions[touch.fingerId] = touch.position;
                TouchInfo ti = new TouchInfo(touch.fingerId, touch.position);
                // Every new touch is stored in the list until it makes a swipe; it replaces an
                // earlier entry of the same finger, such as a short tap that made none.
                listOfTouches.RemoveAll(old => old.TouchID == touch.fingerId);
                listOfTouches.Add(ti);
            }
        }


        // At most one swipe is made per call, from the first listed touch that qualifies; the
        // others stay listed for later calls.
        for (int i = 0; i < listOfTouches.Count; i++)
        {
            TouchInfo ti = listOfTouches[i];
            bool touchHaveEnded = false;

            foreach (Touch touch in Input.touches)
            {
                if (touch.fingerId == ti.TouchID)
                {
                    if (touch.phase == TouchPhase.Moved)
                    {
                        ti.FinalPos = touch.position;
                    }
                    else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {
                        ti.FinalPos = touch.position;
                        touchHaveEnded = true;
                    }
                }
            }

            // With waitFinished true, only a touch that ended this frame can make a swipe; with
            // false, only one not ending this frame that already passed the distance threshold.
            if (CanCreateSwipe(ti.InitialPos, ti.FinalPos) && waitFinished == touchHaveEnded)
            {
                swipe = new Swipe(ti.InitialPos, ti.FinalPos);
                listOfTouches.Remove(ti);
                break;
            }
        }

        return swipe;
    }

    /// <summary>
    /// The threshold is a tenth of the screen per axis, using integer division: on a 1080 by 1920
    /// screen a swipe needs more than 108 pixels sideways or more than 192 pixels vertically.
    /// </summary>
    bool CanCreateSwipe(Vector2 initialPos, Vector2 finalPos)
    {
        float distanceX = Mathf.Abs(initialPos.x - finalPos.x);
        float distanceY = Mathf.Abs(initialPos.y - finalPos.y);

        return distanceX > Screen.width / 10 || distanceY > Screen.height / 10;
    }

    public void ResetTouchCount()
    {
        numberOfTouchs = 0;
    }

    /// <summary>
    /// Returns the device's raw acceleration vector, not an angle.
    /// </summary>
    public Vector3 GetAcelerometterAngle()
    {
        return Input.acceleration;
    }
}
