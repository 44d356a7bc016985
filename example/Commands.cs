using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The player's input, typed as commands: button presses, taps, drags, tilt and waiting; and what
    /// the screen shows.
    /// </summary>
    public static class Commands
    {
        public static void Run(string line)
        {
            string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                return;
            Console.WriteLine("> " + string.Join(" ", words));
            switch (words[0])
            {
                case "click":
                    Click(words[1], words[2], words.Length > 3 ? words[3] : null);
                    break;
                case "touch":
                    Touch(Number(words[1]), Number(words[2]), words.Length > 3 ? (int)Number(words[3]) : 1);
                    break;
                case "drag":
                    Drag(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]), words.Length > 5 ? Number(words[5]) : 0.3f);
                    break;
                case "tilt":
                    Tilt(Number(words[1]));
                    break;
                case "wait":
                    Wait(Number(words[1]));
                    break;
                case "show":
                    Console.Write(Show());
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }

        /// <summary>A UI button press: a public method of a script on the object of that name, active or not.</summary>
        public static void Click(string objectName, string method, string argument = null)
        {
            foreach (GameObject go in Engine.SceneObjects)
            {
                if (go.name != objectName)
                    continue;
                foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
                {
                    foreach (MethodInfo info in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
                    {
                        ParameterInfo[] parameters = info.GetParameters();
                        if (info.Name != method || parameters.Length != (argument == null ? 0 : 1))
                            continue;
                        object[] values = argument == null ? new object[0] : new[] { Convert.ChangeType(argument, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
                        info.Invoke(script, values);
                        return;
                    }
                }
            }
            Console.WriteLine("no button " + objectName + " " + method);
        }

        public static void Touch(float x, float y, int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                Frame(TouchPhase.Began, x, y);
                Frame(TouchPhase.Ended, x, y);
            }
            Input.SetTouches();
        }

        /// <summary>A finger down at the first point, moving to the second over the seconds given, then lifted.</summary>
        public static void Drag(float x1, float y1, float x2, float y2, float seconds = 0.3f)
        {
            Frame(TouchPhase.Began, x1, y1);
            int steps = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
            for (int i = 1; i <= steps; i++)
                Frame(TouchPhase.Moved, x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps);
            Frame(TouchPhase.Ended, x2, y2);
            Input.SetTouches();
        }

        public static void Tilt(float x)
        {
            Input.acceleration = new Vector3(x, 0, 0);
        }

        public static void Wait(float seconds)
        {
            Engine.Run(seconds);
        }

        /// <summary>
        /// The scene's name and each active text, image, sprite (its screen pixel and size), slider and
        /// animation, by object name.
        /// </summary>
        public static string Show()
        {
            StringBuilder screen = new StringBuilder("scene: " + SceneManager.GetActiveScene().name + "\n");
            foreach (GameObject go in Engine.SceneObjects)
            {
                if (!go.activeInHierarchy)
                    continue;
                Text text = go.GetComponent<Text>();
                Image image = go.GetComponent<Image>();
                Slider slider = go.GetComponent<Slider>();
                if (text != null && text.enabled)
                    screen.AppendLine("  " + go.name + ": " + text.text.Replace("\n", " | "));
                if (image != null && image.enabled)
                    screen.AppendLine("  " + go.name + ": " + (image.sprite != null ? "sprite " + image.sprite.name : "fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)));
                SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
                if (sprite != null && sprite.enabled)
                {
                    Vector3 pixel = Camera.main.WorldToScreenPoint(go.transform.position);
                    screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0}: at {1:0}, {2:0}, size {3:0.00}", go.name, pixel.x, pixel.y, go.transform.lossyScale.x));
                }
                Animator animator = go.GetComponent<Animator>();
                if (animator != null && animator.enabled && animator.playingState != string.Empty)
                    screen.AppendLine("  " + go.name + ": playing " + animator.playingState);
                if (slider != null && slider.enabled)
                    screen.AppendLine("  " + go.name + ": slider " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
            }
            return screen.ToString();
        }

        private static void Frame(TouchPhase phase, float x, float y)
        {
            Input.SetTouches(new UnityEngine.Touch { position = new Vector2(x, y), fingerId = 0, phase = phase });
            Engine.Step();
        }

        private static float Number(string word)
        {
            return float.Parse(word, CultureInfo.InvariantCulture);
        }
    }
}
