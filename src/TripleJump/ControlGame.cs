/*
 * Runs the triple jump's three tries, one per load of the TripleJump scene. Start begins the
 * ControlCont countdown, and its callback sets Phase to "run". A try ends through EndTry with its
 * distance, or through Foul two seconds after Phase is set to "fail", which records zero. EndTry
 * stores the rounded distance in the static array and shows the tries so far on the HUD. Before
 * the third try it reloads the scene two seconds later; after the third it hands the best jump and
 * a summary to GameOverControl and clears the static score.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Utils;

namespace TripleJump
{
    /// <summary>
    /// Runs one try per scene load, as Lift.ControlGame runs its attempts; the static array keeps the
    /// three tries across the reloads.
    /// </summary>
    public class ControlGame : MonoBehaviour, IContable
    {
        public static ControlGame instance;
        private static float[] tries = new float[3];
        private static int currentTry;

        [SerializeField] private ControlCont refCount;
        [SerializeField] private HUD refHUD;
        [SerializeField] private GameOverControl refGameOver;

        private string phase = "prepare";

        /// <summary>
        /// Set by the Player as the try goes on; a foul ("fail") ends the try two seconds later with
        /// no distance.
        /// </summary>
        public string Phase
        {
            get { return phase; }
            set
            {
                phase = value;
                if (phase == "fail")
                    Invoke("Foul", 2f);
            }
        }

        private void Awake()
        {
            instance = this;
        }

        private void Start()
        {
            refCount.Activate(GameManager.language == "Pt" ? "Já!" : "Go!", this);
        }

        public void HasFinishedCount()
        {
            Phase = "run";
        }

        private void Foul()
        {
            EndTry(0);
        }

        public void EndTry(float distance)
        {
            // The distance is rounded to centimetres: 12.3468 gives 1234.68, which rounds to 1235,
            // stored as 12.35.
            tries[currentTry] = Mathf.Round(distance * 100) / 100;
            currentTry++;
            // Only the tries made so far are copied, so the HUD never shows the zeros of tries
            // still to come.
            float[] triesSoFar = new float[currentTry];
            System.Array.Copy(tries, triesSoFar, currentTry);
            refHUD.ShowScore(triesSoFar);
            if (currentTry < 3)
            {
                Invoke("NextTry", 2f);
                return;
            }
            // Best starts at 0, so a foul's zero never wins, and three fouls give a best of 0.
            float best = 0;
            foreach (float jump in tries)
            {
                if (jump > best)
                    best = jump;
            }
            string summary = GameManager.language == "Pt" ?
                string.Format("Tentativa 1: {0} m\nTentativa 2: {1} m\nTentativa 3: {2} m\n\nMelhor salto: {3} m",
                    tries[0], tries[1], tries[2], best) :
                string.Format("1st Try: {0} m\n2nd Try: {1} m\n3rd Try: {2} m\n\nBest Jump: {3} m",
                    tries[0], tries[1], tries[2], best);
            refGameOver.Activate(best, summary);
            // Clearing the score here lets the next load of the scene start again from the first
            // try.
            ClearScore();
        }

        private void NextTry()
        {
            SceneManager.LoadScene("TripleJump");
        }

        private void ClearScore()
        {
            currentTry = 0;
            for (int i = 0; i < tries.Length; i++)
            {
                tries[i] = 0;
            }
        }
    }
}
