/*
 * Swipe stores a finished gesture's absolute distance per axis and a direction text. TouchInfo
 * tracks one finger's start and latest position, while ControlIntputs decides when a TouchInfo
 * becomes a Swipe.
 */
using UnityEngine;

public class Swipe
{
    private float distanceX;
    private float distanceY;
    private string direction;

    public Swipe(Vector2 initialPos, Vector2 finalPos)
    {
        distanceX = Mathf.Abs(initialPos.x - finalPos.x);
        distanceY = Mathf.Abs(initialPos.y - finalPos.y);
        direction = DefineDirection(initialPos, finalPos);
    }

    public string Direction
    {
        get { return direction; }
    }

    public float DistanceY
    {
        get { return distanceY; }
    }

    public float DistanceX
    {
        get { return distanceX; }
    }

    /// <summary>
    /// Joins a vertical part and a horizontal part, each set only past a tenth of the screen on its
    /// axis. A move of -200 x and +300 y on a 1080 by 1920 screen gives "Up" plus "Left", that is
    /// "UpLeft"; moves under both thresholds give an empty string.
    /// </summary>
    string DefineDirection(Vector2 initialPos, Vector2 finalPos)
    {
        float diffX = (finalPos.x - initialPos.x);
        float diffY = (finalPos.y - initialPos.y);
        string retunString = string.Empty;
        string yRetunString = string.Empty;

        if (diffX < -Screen.width / 10)
        {
            retunString = "Left";
        }
        else if (diffX > Screen.width / 10)
        {
            retunString = "Right";
        }

        if (diffY > Screen.height / 10)
        {
            yRetunString = "Up";
        }
        if (diffY < -Screen.height / 10)
        {
            yRetunString = "Down";
        }

        return yRetunString + retunString;
    }
}

public class TouchInfo
{
    Vector2 initialPos;
    Vector2 finalPos;
    int touchID = -1;

    public TouchInfo(int id, Vector2 iniPos)
    {
        touchID = id;
        initialPos = iniPos;
        // The final position starts at the start, so an unmoved touch has zero length and cannot
        // pass the swipe threshold.
        finalPos = iniPos;
    }

    public Vector2 FinalPos
    {
        get { return finalPos; }
        set { finalPos = value; }
    }

    public int TouchID
    {
        get { return touchID; }
    }

    public Vector2 InitialPos
    {
        get { return initialPos; }
        set { initialPos = value; }
    }
}
