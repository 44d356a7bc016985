// Stand-in for the Unity engine (UnityEngine): the screen, the frame clock and the phone's touches and
// tilt, which the host sets for each frame.
using System;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }

    public static class Time
    {
        private static float scale = 1;

        /// <summary>The fixed frame time times timeScale.</summary>
        public static float deltaTime
        {
            get { return Engine.FrameTime * scale; }
        }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value; }
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public int fingerId { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static Touch[] current = new Touch[0];

        public static int touchCount
        {
            get { return current.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])current.Clone(); }
        }

        /// <summary>Host side: the phone's acceleration, set from now on.</summary>
        public static Vector3 acceleration { get; set; }

        public static Touch GetTouch(int index)
        {
            return current[index];
        }

        /// <summary>Host side: the touches of the next frames.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            current = touches;
        }
    }
}
