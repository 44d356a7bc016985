/*
 * Runs a boxing bout. Init applies the chosen difficulty, hides the difficulty panel and starts a
 * countdown. HasFinishedCount, called back by that countdown, sets both fighters idle so the
 * enemy's AI and the player's buttons start working. When a fighter is defeated, FinishedGame
 * plays the winner's victory and disables both fighter scripts; five seconds later GameOver
 * computes the score and opens the summary panel.
 */
using UnityEngine;
using Utils;

namespace Boxe
{
    public class ControlGame : MonoBehaviour, IContable
    {
        [SerializeField]
        private ControlCont refControlCount;
        [SerializeField]
        private GameObject difficultyPanel;
        [SerializeField]
        private GameOverControl refGameOver;
        [SerializeField]
        private Player refPlayerScript;
        [SerializeField]
        private Enemy refEnemyScript;

        public void Init(int difficulty)
        {
            refEnemyScript.SetDifficulty(difficulty);
            difficultyPanel.SetActive(false);
            refControlCount.Activate("Fight!", this);
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void HasFinishedCount()
        {
            refPlayerScript.DefineState("idle", 0);
            refEnemyScript.DefineState("idle", 0);
        }

        public void FinishedGame(Fighters loser)
        {
            Vector3 oldPos = loser.gameObject.transform.position;

            // Only a losing enemy is moved to y = 0 before the winner's five-second Victory state.
            if (loser == refEnemyScript)
            {
                loser.gameObject.transform.position = new Vector3(oldPos.x, 0, oldPos.z);
                refGameOver.GetComponent<SoundEvent>().PlayEffect("Victory");
                refPlayerScript.DefineState("Victory", 5);
            }
            else
            {
                refGameOver.GetComponent<SoundEvent>().RandomizeEffect("Clap");
                refEnemyScript.DefineState("Victory", 5);
            }
            refPlayerScript.enabled = false;
            refEnemyScript.enabled = false;
            this.Invoke("GameOver", 5);
        }

        void GameOver()
        {
            SceneControl.gameOver = true;
            // The score is the gap between the two remaining health fractions, times difficulty,
            // times 30. Player 6 of 10 against enemy 0 of 36 on difficulty 3 gives (0.6 - 0) * 3 *
            // 30 = 54, and a negative gap is clamped to 0.
            float score = ((float)refPlayerScript.HP / refPlayerScript.MAX_HP - (float)refEnemyScript.HP / refEnemyScript.MAX_HP) * refEnemyScript.Difficulty * 30;
            if (score < 0)
                score = 0;
            int numberOfStrikes = refEnemyScript.MAX_HP - refEnemyScript.HP;
            // dodgeCounter counts guard breaks, and attackCounter counts every attack side chosen,
            // counterattacks included.
            int dodgeRate = Mathf.RoundToInt(((float)refEnemyScript.dodgeCounter / refEnemyScript.attackCounter) * 100);

            string resume = GameManager.language == "Pt" ?
                string.Format("Golpes acertados: {0}\nEsquivas: {1}%\n\nPontuação Total: {2}", numberOfStrikes, dodgeRate, score)
                : string.Format("Successful strikes: {0}\nDodge Rate: {1}%\n\nTotal Score: {2}", numberOfStrikes, dodgeRate, score);
            refGameOver.Activate(score, resume);
        }
    }
}
