using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Lift {
	/// <summary>
	/// Lifter animation and state; ControlGame reads CurrentState to drive each phase.
	/// </summary>
	public class Player : MonoBehaviour
	{ 
		/// <summary>
		/// References
		/// </summary>
		public ParticleSystem sweatParticle;
		/// <summary>
		/// Struct copy taken in Start; ControlGame changes its rate to speed up or slow the sweat.
		/// </summary>
		public ParticleSystem.EmissionModule emission;
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private Animator barAnimator;
		[SerializeField]
		private GameObject[] weights;
		[SerializeField]
		private ControlGame refControlGame;
		[SerializeField]
		private SoundEvent refVoice;
		//current state of the player
		private string currentState = "prepareGrab";
		//time to pass and time to start the method StartLifting
		private float timeGrab = 0.583f;
		//the animation phases
		private float[] timePhases ={ 0.433f,0.4f};
		//number of touches to pass for each phase
		private int[] numberOfTouchPhases = {10,10};

		public string CurrentState {
			get { return currentState; }
		}


		// Use this for initialization
		private void Start () {
			emission = sweatParticle.emission;
			if (refControlGame.Difficulty > 1) {
				// One more plate is shown for each difficulty level above 1.
				weights [1].SetActive (true);
			}
			if (refControlGame.Difficulty > 2) {
				weights [2].SetActive (true);
			}
		}
		
		// Update is called once per frame
		private void Update () {

		}
		/// <summary>
		/// state of the character animation/state
		/// </summary>
		/// <param name="state">State.</param>
		public void DefineState(string state){
			animator.Play (state);
			currentState = state;
			// State is set before the side effects, so callers reading CurrentState see the new
			// phase at once.
			switch (state) {
			case "Grab":
				// Lifting starts when the grab animation ends, unless a failed grab cancels it.
				Invoke ("StartLifting", timeGrab);
				refVoice.PlayVoice ("Grunt");
				break;
			case "LiftingWeight":
				barAnimator.Play ("Lift1");
				sweatParticle.Play ();
				break;
			case "LiftPhaseTwo":
				barAnimator.Play ("Lift2");
				break;
			case "LiftFail":
				barAnimator.Play ("LiftFail");
				CancelInvoke ("StartLifting");
				Invoke ("LiftFail", 0.8f);
				break;
			case "Fail":
				barAnimator.Play ("Fail");
				sweatParticle.Stop ();
				refVoice.PlayVoice ("Fail");
				break;
			case "Win":
				// The win case also plays the Fail clip on the bar.
				barAnimator.Play ("Fail");
				sweatParticle.Stop ();
				refVoice.PlayVoice ("DidIt");
				break;
			case "BalanceRight":
				barAnimator.Play ("BalanceRight");
				break;
			case "BalanceLeft":
				barAnimator.Play ("BalanceLeft");
				break;
			case "BalanceCenter":
				barAnimator.Play ("BalanceCenter");
				break;
			}
		}

		public void ControlBalanceAnimation(bool losingBalance,string direction = "", int amount = 0){
			//when the character is balanced just play the standard animation in other case, play the balance animation according to the amount that was returned by the bar
			if (amount == 0) {
				animator.Play ("BalanceCenter");
				barAnimator.Play ("BalanceCenter");
			} else {
				if (direction == "right") {
					// Severity 1 starts the clip halfway and 2 at its end.
					animator.Play ("BalanceRight",0,amount/2f);
					barAnimator.Play ("BalanceRight",0,amount/2f);
				} else if (direction == "left") {
					animator.Play ("BalanceLeft",0,amount/2f);
					barAnimator.Play ("BalanceLeft",0,amount/2f);
					
				}
			}
		}
		private void LiftFail(){
			DefineState ("Fail");
		}
		private void StartLifting(){
			DefineState ("LiftingWeight");
		}
		/// <summary>
		/// Controls the lift animation.
		/// </summary>
		/// <returns><c>true</c>, if lift animation was controlled, <c>false</c> otherwise.</returns>
		/// <param name="touches">Touches.</param>
		/// <param name="currentPhase">Current phase.</param>
		public bool ControlLiftAnimation(int touches,int currentPhase){
			//The animation plays acording to the the times the player should tape the screen on the current phase of the lift,constistenly
			float relativeSpeed = (float)touches/numberOfTouchPhases [currentPhase]; 
			relativeSpeed = Mathf.Round (relativeSpeed * 100)/100;
			switch (currentPhase) {
			case 0:
				barAnimator.Play ("Lift1",0,relativeSpeed);
				break;
			case 1:
				barAnimator.Play ("Lift2",0,relativeSpeed);
				break;
			default:
				break;
			}
			//switches the Animation according to the current lift time
			animator.Play (currentState,0,relativeSpeed);
			return relativeSpeed >= 1;
				
		}
	}

}
