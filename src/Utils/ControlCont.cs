using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Utils
{
    /// <summary>
    /// Countdown shown before a match: 3, 2, 1 and then the given text, one second each, on its own
    /// Text; then it hides itself and calls the caller back.
    /// </summary>
    public class ControlCont : MonoBehaviour
    {
        public void Activate(string text, IContable caller)
        {
            gameObject.SetActive(true);
            StartCoroutine(Count(text, caller));
        }

        private IEnumerator Count(string text, IContable caller)
        {
            Text countText = GetComponent<Text>();
            for (int i = 3; i > 0; i--)
            {
                countText.text = i.ToString();
                yield return new WaitForSeconds(1);
            }
            countText.text = text;
            yield return new WaitForSeconds(1);
            gameObject.SetActive(false);
            caller.HasFinishedCount();
        }
    }
}
