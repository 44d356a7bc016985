/*
 * Tracks the archery score, the counts of normal hits and bullseyes, and the remaining-arrow
 * icons. It raises the game-over panel with a localized summary once the last arrow is lost.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace BowAndArrow
{
    public class HUD : MonoBehaviour
    {
        [SerializeField]
        Text scoreText;
        [SerializeField]
        Image[] arrows;

        int score, targetsHit, bullsEyes;

        /// <summary>
        /// This count also picks the icon: icon arrowsRemaining-1 is the one turned off or on, so
        /// arrows needs at least ten entries.
        /// </summary>
        int arrowsRemaining = 10;

        void Start()
        {
            foreach (var item in arrows)
            {
                item.enabled = true;
            }
        }

        public void UpdateArrows(bool add)
        {
            if (add)
            {
                // At the cap of ten the count stays the same, and arrows[9], already shown, is
                // simply enabled again.
                if (arrowsRemaining < 10)
                    arrowsRemaining = arrowsRemaining + 1;
                arrows[arrowsRemaining - 1].enabled = true;
            }
            else
            {
                arrows[arrowsRemaining - 1].enabled = false;
                arrowsRemaining = arrowsRemaining - 1;

                if (arrowsRemaining == 0)
                {
                    CallGameOver();
                }
            }
        }

        public void UpdateScore(int value, bool bullseye)
        {
            score += value;
            if (bullseye)
            {
                bullsEyes++;
                GetComponentInChildren<SoundEvent>().RandomizeEffect("Clap");
            }
            else
                targetsHit++;

            scoreText.text = score.ToString();
        }

        void CallGameOver()
        {
            // The format places score as {0} but prints it last, after the hits and the bullseyes.
            string endText = GameManager.language == "Pt" ?
                string.Format("Alvos Atingidos: {1}\nAlvos \"na Mosca\": {2}\n\nPontuação Total: {0}", score, targetsHit, bullsEyes)
                : string.Format("Targets Hit: {1}\nBullseyes: {2}\n\nTotal Score: {0}", score, targetsHit, bullsEyes);

            GetComponentInChildren<SoundEvent>().PlayEffect("Victory");
            GetComponentInChildren<GameOverControl>().Activate(score, endText);

        }
    }
}
