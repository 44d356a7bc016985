using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Lift {
	/// <summary>
	/// Runs one weightlifting attempt per scene load; the static fields carry the difficulty and
	/// scores across the three reloads.
	/// </summary>
	public class ControlGame : MonoBehaviour,IToucheable
	{
		//data
		private static int difficulty = 1;
		private static int totalScore = 0;
		/// <summary>
		/// One slot per attempt, indexed by difficulty minus 1, so difficulty must stay within 1 to
		/// 3.
		/// </summary>
		private static int[] partialScores = new int[3];
		//references
		[SerializeField]
		private Utils.ObjectMovement markerMoviment;
		[SerializeField]
		private Player refPlayer;
		[SerializeField]
		private ControlIntputs refInputs;
		[SerializeField]
		private BalanceBar bar;
		[SerializeField]
		private Image rightLoseBalanceZone;
		[SerializeField]
		private Image leftLoseBalanceZone;
		[SerializeField]
		private Image liftFailZone;
		[SerializeField]
		private Text scoreText;
		[SerializeField]
		private Text balanceText;
		[SerializeField]
		private GameOverControl refGameOver;
		[SerializeField]
		private Text refGameOverText;
		//values for the particle system to graduate his speed, will graduate according to the balance state
		//Min and max values of the ParticleSystem
		private ParticleSystem.MinMaxCurve balancedRate = new ParticleSystem.MinMaxCurve();
		private ParticleSystem.MinMaxCurve failingRate = new ParticleSystem.MinMaxCurve();
		//values
		//delay for the score to be get
		private float scoreDelay = 0.1f;
		private float scoreTimer;
		//min and max Y or the position of the marker on the lift
		private float initialMarkerY = 10;
		private float maxMarkerY = 185.8f;
		//check if is lifting
		private bool isLifting;
		//check if is losing the balance
		private bool isLosingBalance;
		//time that the player is lifting
		private float timeLifting;
		//time to the player stay on each phase of the lift
		private float timeToPassFirstStage = 5.5f;
		private float timeToPassSecondStage = 5.5f;
		//check if the player has lost
		private bool hasLost;
		//balance modifier
		private float balanceModifier;
		//max position the marker can allow for balance movement
		private float maxMarkerBalancePos = 226;
		//bool to do not allow tap before the markerMoviment starts
		private bool canLift;
		//time the player should stay balanced
		private float timeToBalance = 7f;
		private bool success;
		/// <summary>
		/// Gets or sets the difficulty.
		/// </summary>
		/// <value>The difficulty.</value>
		public int Difficulty {
			get { return difficulty; }
			set {difficulty = value; }
		}

		private void Start(){
			balancedRate.constantMax = 5;
			failingRate.constantMax = 15;
			// Subtracts from the starting values, so it must run only once per scene.
			SetDifficultyModifiers ();
			//the balance bar activates when needed
			markerMoviment.transform.parent.gameObject.SetActive(false);
			StartCoroutine (AddWeightSFX ());
		}

		private IEnumerator AddWeightSFX(){
			for (int i = 0; i<difficulty; i++) {
				refPlayer.GetComponent <SoundEvent> ().PlayEffect ("WeightAdd");
				yield return new WaitForSeconds (0.3f);
			}
		}

		private void SetDifficultyModifiers(){
			//set the updated values of the amount of kg that the player will lift
			balanceText.enabled = true;
			// Shown load grows with the square of difficulty: 5, 20, 45 Kg.
			balanceText.text = (5*difficulty*difficulty).ToString() + "Kg";
			//the greater the difficulty, slinghtty lesser will be the bad zone
			balanceModifier = (60/(4-difficulty));
			//updates the image of the bad zone on the balanceBar
			liftFailZone.fillAmount = balanceModifier/100;
			//updates the times to pass for each lift phase
			//The speed of the marker and the time to pass are also acording to the difficulty
			float markerSpeed = 0.5f* difficulty;
			// Changes the serialized move time in place, e.g. 0.5 less at difficulty 1.
			markerMoviment.moveTime -= markerSpeed;
			timeToPassFirstStage -= (1.5f*difficulty);
			timeToPassSecondStage -= (1.5f*difficulty);
			// Both stages share the floor, e.g. 5.5 - 4.5 = 1 becomes 1.5 at difficulty 3.
			if (timeToPassFirstStage <= 1.5f) {
				timeToPassFirstStage = 1.5f;
				timeToPassSecondStage = 1.5f;
			}
		}
		private void StartLift(){
			canLift = true;
			markerMoviment.enabled = true;
		}
		private void Update () {
			scoreText.text = totalScore.ToString();
			//manages the lift state acordinng to the amount of times the player tapp
			if (refPlayer.CurrentState == "LiftingWeight") {
				ControlLiftPhase (timeToPassFirstStage, 0, "LiftPhaseTwo");
			}
			if (refPlayer.CurrentState == "LiftPhaseTwo") {
				ControlLiftPhase (timeToPassSecondStage, 1, "BalanceCenter");
			}
			//starts the balance bar when the player is balancing the weight
			if (refPlayer.CurrentState.Contains ("Balance")) {
				//Active the bad zones deacording to the modifier difficulty wich will decrease/increase the zone
				if (!bar.enabled) {
					bar.gameObject.SetActive (true);
					//starts the balancingbar
					bar.enabled = true;
					//create the balance bar and check if is in the fail zone
					rightLoseBalanceZone.fillAmount = leftLoseBalanceZone.fillAmount = balanceModifier / 60;
					//allow the player to win after timeToBalance
					Invoke ("WinGame", timeToBalance);
				} else {
					//updates the timer for the score attribuition
					scoreTimer += Time.deltaTime;
					//updates the scores
					if (scoreTimer > scoreDelay) {
						scoreTimer = 0;
						//when the marker is on the center of the bar based on the balance modif , the amount being acording to the difficulty
						IncreaseBalanceScore ();
					}
					//detects if the player is in a bad zone and do what need
					string direction;
					int amount;
					// Edge zones widen by balanceModifier and start the 1.5 second fail timer;
					// zones from 103 to 123 around center 113 cancel it.
					if (bar.GetMarkerPosition () >= maxMarkerBalancePos - (20 + balanceModifier)) {
						isLosingBalance = true;
						direction = "right";
						amount = 2;
					} else if (bar.GetMarkerPosition () <= 10 + balanceModifier) {
						isLosingBalance = true;
						direction = "left";
						amount = 2;
					} else if (bar.GetMarkerPosition () >= 123) {
						CancelInvoke ("Fail");
						direction = "right";
						amount = 1;
						refPlayer.emission.rate = balancedRate;
						isLosingBalance = false;
					} else if (bar.GetMarkerPosition () <= 103) {
						CancelInvoke ("Fail");
						direction = "left";
						amount = 1;
						refPlayer.emission.rate = balancedRate;
						isLosingBalance = false;
					} else {
						CancelInvoke ("Fail");
						refPlayer.emission.rate = balancedRate;
						isLosingBalance = false;
						direction = string.Empty;
						amount = 0;
					}
					//this method point to the animator what animation/ whatever should be played
					ControlBalanceAnimation (direction, amount);
					//time to recover the balance
					if (isLosingBalance && !IsInvoking ("Fail")) {
						Invoke ("Fail", 1.5f);
						refPlayer.emission.rate = failingRate;
					}
				}
			}
		}
		private void IncreaseBalanceScore(){
			//Gets the amount of points acording to the bar distance of the marker from the center
			var partialScore = DefineBalanceScore (bar.GetMarkerPosition ());
			//stores the values at the total and currents score
			totalScore += partialScore;
			// This attempt's share goes to the slot of the current difficulty.
			partialScores [difficulty-1] += partialScore;
		}
		private void ControlBalanceAnimation(string direction, int amount){
			refPlayer.ControlBalanceAnimation(isLosingBalance,direction,amount);
		}
		/// <summary>
		/// Controls the lift phase acording to the number of touches given on the screen acording to the phase
		/// </summary>
		/// <param name="timeToPassPhase">Time to pass phase.</param>
		/// <param name="currentPhase">Current phase.</param>
		/// <param name="nextPhase">Next phase.</param>
		private void ControlLiftPhase(float timeToPassPhase, int currentPhase, string nextPhase){
			//Invokes the method fail when the app should either be advancing or being at his position.
			//This method will be cancel after the phase is advanced, sometimes an Invoke or Delay method must be used to support
			//the animations
			if (!isLifting) {
				// The phase timer is armed once per phase; tapping enough before it fires cancels
				// it.
				Invoke ("Fail", timeToPassPhase);
				isLifting = true;
			}
			//important variables to control de animation incrementally
			var buttonsPressed = refInputs.GetTapsOnScreen ();
			timeLifting += Time.deltaTime;
			//Animates the player between the the taps amount
			if (refPlayer.ControlLiftAnimation (buttonsPressed, currentPhase)) {
				CancelInvoke ("Fail");
				refInputs.ResetTouchCount ();
				//when the app is able to advance score is updated based on the timeElapsed
				var partialScore = Mathf.FloorToInt ((timeToPassFirstStage - timeLifting)*difficulty);
				//stores the values at the total and currents score
				totalScore += partialScore;
				partialScores[difficulty-1] += partialScore;
				//prepares to start the next phase
				isLifting = false;
				timeLifting = 0;
				//starts the next phase
				refPlayer.DefineState (nextPhase);
			}
		}
		/// <summary>
		/// Method called by the ControlInput,because the app implements the interface IToucheable
		/// </summary>
		/// <param name="idFinger">Identifier finger.</param>
		public void HasPressed(int idFinger = 0){
			//In case of the game just started and the player has perhaps taped before the bar
			if (!canLift) {
				markerMoviment.transform.parent.gameObject.SetActive(true);
				Invoke ("StartLift", 0.5f);
				return;
			}
			if (refPlayer.CurrentState == "prepareGrab" && canLift) {
				//stops the marker and do the calculus
				markerMoviment.StopMoving = true;
				markerMoviment.transform.parent.gameObject.SetActive(false);
				//the score of that lift acording to the final position of the marker.
				var partialScore = DefineLiftScore(markerMoviment.GetComponent <RectTransform>().anchoredPosition.y);
				//the animation to start
				refPlayer.DefineState ("Grab");
				//if the score is less the modifier initial,means that the player grabbed the dumbell on the base zone that is a fail
				if (partialScore < balanceModifier) {
					Fail ();
				} else {
					//if not, continue on the process
					int partialScoreM = partialScore*difficulty;
					totalScore += partialScoreM;
					partialScores [difficulty-1] += partialScoreM;
				}
			}
		}
		/// <summary>
		/// Calculates the lift score based on the marker Y
		/// </summary>
		/// <returns>The lift score.</returns>
		/// <param name="markerY">Marker y.</param>
		private int DefineLiftScore(float markerY){
			// Maps the marker height to 0 to 100, e.g. y 97.9 gives 50.
			float range = maxMarkerY - initialMarkerY;

			float alterX = Mathf.Abs(markerY-initialMarkerY);
			//get the relative value on the range of the altered value
			float relativeValue = alterX / range;
			//return the relative score times the desired score value
			return Mathf.RoundToInt (100*relativeValue);
		}
		/// <summary>
		/// Defines the balance score based on marker x position
		/// </summary>
		/// <returns>The balance score.</returns>
		/// <param name="markerX">Marker x.</param>
		private int DefineBalanceScore(float markerX){
			// Balance points grow near center 113: 30 divided by the distance, capped at 10, e.g.
			// a distance of 6 gives 5 times difficulty; beyond 30 it gives none.
			float x = Mathf.Abs (markerX);
			var range = Mathf.Abs (x - 113);
			var score = (30/range);
			if (score < 1) {
				return 0;
			}
			if (score > 10) {
				score = 10;
			}

			return Mathf.RoundToInt (score*difficulty);
		}
		/// <summary>
		/// Handles the game over, showing the results after the last try or loading the next try
		/// </summary>
		public void GameOver(){
			// Clears the flag a lost or won attempt set, before the next scene reads it.
			SceneControl.gameOver = false;
			if (hasLost) {
				// A failed attempt keeps nothing, in its slot or in totalScore.
				totalScore -= partialScores[difficulty-1];
				partialScores[difficulty-1] = 0;
			}
			// The third attempt shows the summary; earlier ones raise difficulty and reload the
			// scene for the next attempt.
			if (difficulty == 3) {
				string summary = GameManager.language == "Pt" ?
					string.Format("Tentativa 1: {0} pontos\nTentativa 2: {1} pontos\nTentativa 3: {2} pontos\n\nPontuação Total: {3}",
						partialScores[0],partialScores[1],partialScores[2],totalScore) :
					string.Format("1st Try: {0} points\n2nd Try: {1} points\n3rd Try: {2} points\n\nTotal Score: {3}",
						partialScores[0],partialScores[1],partialScores[2],totalScore);
				balanceText.enabled = false;
				refGameOver.Activate (totalScore,summary);
				ClearScore ();
			} else {
				difficulty += 1;
				SceneManager.LoadScene ("WeightLifting");

			}
		}

		private void ClearScore(){
			difficulty = 1;
			for (int i = 0; i < partialScores.Length; i++) {
				partialScores [i] = 0;
			}
			totalScore = 0;
		}
		public void Restart(){
			SceneControl.gameOver = false;
			ClearScore ();
			SceneManager.LoadScene ("WeightLifting");
		}
		/// <summary>
		/// Fail this instance.
		/// </summary>
		private void Fail(){
			//check if the player has already lostIt
			if (SceneControl.gameOver) {
				return;
			}
			//avoid two fails call
			SceneControl.gameOver = true;
			// Cancels all pending fail, win and start timers on this object.
			CancelInvoke ();
			//deactivate the balance bar
			bar.gameObject.SetActive (false);
			//the fail animation and other verifications such as satys on the ground or back to initial state
			if (refPlayer.CurrentState == "Grab") {
				refPlayer.DefineState ("LiftFail");
			} else {
				refPlayer.DefineState ("Fail");
			}
			hasLost = true;
			//Game over is called with a delay to the sound effect to be played
			Invoke ("GameOver", 2f);
		}
		private void WinGame(){
			SceneControl.gameOver = true;
			bar.gameObject.SetActive (false);
			refPlayer.DefineState ("Win");
			Invoke ("GameOver", 2f);
		}
	}
}
