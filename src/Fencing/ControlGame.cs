/*
 * Runs a timed fencing bout. Start shows the difficulty panel. DefineDifficulty hides it,
 * initialises both fighters and starts a countdown. HasFinishedCount then starts a once-per-second
 * clock and releases the fighters. Scores change through PlayerScore and EnemyScore, whose setters
 * redraw the text and at 15 points end the match. GameOver also runs when the clock passes 00:00,
 * and it hands a difficulty-weighted score and a localised summary to the game-over screen.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fencing {
	public class ControlGame : MonoBehaviour,IContable
	{

		#region Variaveis
		/// <summary>
		/// Player adds points through this setter, so each increment also redraws the text and may
		/// end the match (see DefineScoreText).
		/// </summary>
		public int PlayerScore {
			get { return playerScore; }
			set { 
				playerScore = value;
				DefineScoreText (playerScore,scorePlayerText);
			}
		}

		public int EnemyScore {
			get { return enemyScore; }
			set { 
				enemyScore = value;
				DefineScoreText (enemyScore,scoreEnemyText);
			}
		}

		//references
		[SerializeField]
		private Utils.ControlCont refCount;
		[SerializeField]
		private Player refPlayer;
		[SerializeField]
		private Enemy refEnemy;
		[SerializeField]
		private Text scorePlayerText;
		[SerializeField]
		private Text scoreEnemyText;
		[SerializeField]
		private Text Timer;
		[SerializeField]
		private GameOverControl refGameOver;
		[SerializeField]
		private GameObject difficultyPanel;
		[SerializeField]
		private Text refGameOverText;
		[SerializeField]
		private GameObject refHUDHolder;

		//check if the player has selected the difficulty and started the game
		private bool hasBegun;
		//amount of time remeaning in seconds
		private int currentTimeSeconds;
		//amount of time remeaning in minutes
		private int currentTimeMinutes = 3;

		//amount of points the player has scored
		private int playerScore;
		//amount of points the enemy has scored
		private int enemyScore;

		private int finalScore;
	
		#endregion
		// Use this for initialization
		void Start () {
			refHUDHolder.SetActive (false);
			DefineTimerText ();
			refGameOverText.gameObject.SetActive (false);
			difficultyPanel.SetActive (true);
		}

		public void DefineDifficulty(int value){
			// Guarded so a second panel click cannot reinitialise the fighters or start another
			// countdown.
			if (!hasBegun) {
				refEnemy.difficulty = value;
				hasBegun = true;
				difficultyPanel.SetActive (false);
				refHUDHolder.SetActive (true);
				refEnemy.Init ();
				refPlayer.Init ();
				refCount.Activate ("Fight",this);
			}
		}
		
		// Update is called once per frame
		void Update () {
			
		}

		public void HasFinishedCount(){
			// The first tick comes after one second and repeats each second until GameOver cancels
			// it by name.
			InvokeRepeating ("SubtractSeconds", 1f, 1f);
			refPlayer.FinishCount ();
			refEnemy.FinishCount ();
		}

		private void SubtractSeconds(){
			// Example: from 3:00 the first tick wraps seconds to 60, drops minutes to 2, then
			// decrements to 59, showing 02:59. Once minutes would go below zero, the clock is
			// pinned at 00:00 and the match ends.
			if (currentTimeSeconds == 0) {
				currentTimeSeconds = 60;
				currentTimeMinutes--;
				if (currentTimeMinutes == -1) {
					currentTimeMinutes = 0;
					currentTimeSeconds = 0;
					GameOver ();
					// Time is up: the clock stays at 00:00.
					return;
				}
			}
			currentTimeSeconds--;
			Timer.text = DefineTimerText ();
		}

		private string DefineTimerText(){
			string currentMin = string.Empty;
			string currentSec = string.Empty;
			currentMin = "0"+ currentTimeMinutes.ToString ();
			if (currentTimeSeconds > 9) {
				currentSec = currentTimeSeconds.ToString ();
			} else {
				currentSec = "0" + currentTimeSeconds.ToString ();
			}
			return currentMin + ":" + currentSec;
		}

		private void GameOver(){
			refGameOverText.gameObject.SetActive (false);
			CancelInvoke ("SubtractSeconds");
			// Negative margins clamp to zero. For example, 15 to 9 on difficulty 3 gives (15-9)*3
			// = 18, under the 35 needed for the victory sound.
			finalScore = (playerScore - enemyScore) * refEnemy.difficulty;
			if (finalScore < 0) {
				finalScore = 0;
			}
			if (finalScore > 35) {
				refGameOver.GetComponent<SoundEvent> ().PlayEffect ("Victory");
			}
			string summary = GameManager.language == "Pt" ?
				string.Format("Pontos feitos: {0}\nPontos do adversário: {1}\nTempo restante: {2}\n\nPontuação Total: {3}\n",
					playerScore,enemyScore,DefineTimerText(),finalScore) :
				string.Format("Your score: {0}\nOpponent's score: {1}\nTime Left: {2}\n\nTotal Score: {3}\n",
					playerScore,enemyScore,DefineTimerText(),finalScore);

			refGameOver.Activate (finalScore,summary);
		}

		private void DefineScoreText(int score,Text text){
			if (score < 10) {
				text.text = "0" + score.ToString ();
			} else {
				text.text = score.ToString ();
			}
			// This runs for both scores, so the winner is picked by checking playerScore rather
			// than the score passed in.
			if (score >= 15) {
				SceneControl.gameOver = true;
				if (playerScore >= 15) {
					refPlayer.Voices.PlayVoice ("OsmarWin");
					refGameOverText.text = GameManager.language == "Pt" ? "Vitória!" : "Victory!";
					
				} else {
					refPlayer.Voices.PlayVoice ("StivieWin");
					refGameOverText.text = GameManager.language == "Pt" ? "Derrota!" : "Defeat!";
				}
				refGameOverText.gameObject.SetActive (true);
				// Setting gameOver first makes Fighter.Update stop reading commands while the
				// result text stays up for three seconds.
				Invoke ("GameOver", 3f);
			}
		}
	}
}
