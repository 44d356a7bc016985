/*
 * Shows a score label over a target when it is hit.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BowAndArrow
{
    public class Target : MonoBehaviour
    {
        public GameObject scoreCanvas;
        public Text scoreText;

        public void Activate(int score)
        {
            scoreText.text = score.ToString();

            // Dividing by the target's world scale offsets the shrinking from CreateTargets: at
            // scale 0.5, a canvas scale of 1 becomes 2, so the label keeps a constant size.
            Vector3 invertedScale = new Vector3(scoreCanvas.transform.localScale.x / transform.lossyScale.x, scoreCanvas.transform.localScale.y / transform.lossyScale.y);
            scoreCanvas.transform.localScale = invertedScale;

            scoreCanvas.SetActive(true);
        }
    }

}
