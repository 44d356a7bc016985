/*
 * Shows the triple jump's run slider, one slider per jump and the final score texts; Player drives
 * it through these calls. Start hides everything, and ShowScore hides the sliders again before
 * showing the scores.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TripleJump
{
	public class HUD : MonoBehaviour
	{
        [SerializeField] private Text[] jumpScore;
        [SerializeField] private GameObject scoreGO;
        [SerializeField] private Slider[] jumpSliders;
        [SerializeField] private Slider runSlider;
		void Start ()
		{
            scoreGO.SetActive(false);
            HideSliders();
		}
		
        public void ShowScore(float[] scores)
        {
            HideSliders();
            scoreGO.SetActive(true);

            // One text per score, so jumpScore must be at least as long as scores.
            for( int i = 0; i < scores.Length; i++)
            {
                jumpScore[i].text = scores[i].ToString();
            }
        }

        public void ShowRunSlider()
        {
            this.runSlider.gameObject.SetActive(true);
        }

        public void SetRunSlider(float value)
        {
            this.runSlider.value = value;
        }

        public void SetJumpSlider(float value, int jumpIndex)
        {
            this.jumpSliders[jumpIndex].gameObject.SetActive(true);
            // The value is divided by 1.2 before display, so 0.6 becomes 0.5 and 1.2 becomes 1.
            this.jumpSliders[jumpIndex].value = value / 1.2f;
        }

        public void ShowJumpSlider(int sliderID)
        {
            this.jumpSliders[sliderID].gameObject.SetActive(true);
        }

        private void HideSliders()
        {
            this.runSlider.gameObject.SetActive(false);

            for (int i = 0; i < jumpSliders.Length; i++ )
            {
                jumpSliders[i].gameObject.SetActive(false);
            }
        }

        public void Restart()
        {
            // Reloads the scene by name, which resets every object in it.
            UnityEngine.SceneManagement.SceneManager.LoadScene("TripleJump");
        }
	}
}
