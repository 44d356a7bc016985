using UnityEngine;

namespace Fencing {
	/// <summary>
	/// Shared state machine for both duelists: a state string set from input or collisions is
	/// turned into an animation, a timed end and a short lerped move.
	/// </summary>
	public class Fighter : MonoBehaviour
	{


		//References
		[SerializeField]
		private Animator refAnimator;

		public string CurrentState {
			get { return currentState; }
			set { currentState = value; }
		}

		public bool IsActing {
			get { return isActing; }
			set { isActing = value; }
		}
		protected string currentState = "start";
		//the max distance that this character can be of the enemy
		private float maxDistanceAttack = 1f;
		//the forward dir of the caracter is going
		protected float forwardDir = 1f;
		
		//the final and initial positions of the character on his attack
		private Vector3 finalPos = Vector3.zero;
		private Vector3 initialPos = Vector3.zero;

		//the maximus position allowed for this character to be on the screen
		protected float maxX = 4f;
		protected float minX = -6.47f;
		//check if is acting
		protected bool isActing;
		protected SoundEvent refSound;
		//check if is moving
		private bool isMoving;
		//time for the character to be on his max distance
		private float timeToMove;
		//the current time of the character movements
		private float currentTime;
		//time to stay on each state
		protected float timeAttack;
		protected float timeDodge;
		protected float maxDistanceDodge = 1f;
		protected float timeDefence;
		protected float timeDamage;
		protected float timeShortAttack;
		protected float timeGuardBreak;

		[SerializeField]
		protected ParticleSystem defenseParticle;
		[SerializeField]
		protected ParticleSystem guardBreakParticle;
		[SerializeField]
		protected ParticleSystem damageParticle;
		private Utils.ObjectMovement objectMoviment;

		public void Init(){
			PlayAnimation ("prepareAttack");
			objectMoviment.enabled = true;
			refSound = GetComponent<SoundEvent> ();
		}

		protected void Start () {
			objectMoviment = GetComponent<Utils.ObjectMovement>();
		}
		
		// Update is called once per frame
		protected void Update () {
			// Commands are only read while playing, but states already set still play out and
			// move.
			if (!SceneControl.paused && !SceneControl.gameOver) {
				GetComands ();
			}
			ControlState ();
			if (isMoving) {
				ControlMoviment ();
			}
		}

		protected virtual void GetComands(){
			
		}

		private void ControlMoviment(){
			currentTime += Time.deltaTime;
			// The fraction passes 1 on the last frame; Lerp clamps it, so the fighter lands
			// exactly on finalPos.
			transform.position = Vector3.Lerp (initialPos, finalPos, currentTime / timeToMove);
			//change the animation when he reaches the max distance that he should go during the attack
			if (currentTime >= timeToMove) {
				isMoving = false;
				currentTime = 0;
			}
		}
		/// <summary>
		/// Controls the state.
		/// </summary>
		private void ControlState(){
			// A running action blocks new states until EndAnimation clears isActing; collision
			// code clears it early to force an interrupt.
			if (isActing) {
				return;
			}
			if (currentState == "attack") {
				DefineState ("longAttack", timeAttack, maxDistanceAttack, timeAttack, 1);
				refSound.PlayEffect ("Whoosh");
			} else if (currentState == "dodge") {
				// Direction -1 moves backwards relative to forwardDir.
				DefineState ("dodge", timeDodge, maxDistanceDodge, timeAttack, -1);
			} else if (currentState == "defense") {
				DefineState ("defense", timeDefence, 0, 0, 1);
			} else if (currentState == "damage") {
				DefineState ("damage", timeDodge, maxDistanceAttack, timeDodge, -1);
				refSound.PlayEffect ("Hit");
			} else if (currentState == "shortAttack") {
				DefineState ("shortAttack", timeShortAttack, maxDistanceAttack*0.75f, timeAttack, 1);
			} else if (currentState == "guardBreak") {
				DefineState ("guardBreak", timeGuardBreak, maxDistanceAttack*0.75f, timeAttack, -1);
			}

		}
		private void DefineState(string aniToPlay, float timeToEndAnimation, float movimentDistance, float timeMoviment, float movimentDirection){
			PlayAnimation (aniToPlay);
			// Replaces any pending end so an interrupting state gets its full duration.
			CancelInvoke ("EndAnimation");
			Invoke ("EndAnimation", timeToEndAnimation);
			SetMoviment (transform.position, timeMoviment, movimentDistance, movimentDirection);
			isActing = true;
		}
		private void SetMoviment(Vector3 initialPos,float time,float distance,float currentDir){
			// Target x is clamped to this fighter's screen limits, e.g. minX and maxX for the
			// enemy.
			float xPos = initialPos.x + ((distance*forwardDir) * currentDir);
			if (xPos >= maxX)
				xPos = maxX;
			if (xPos <= minX)
				xPos = minX;

			finalPos = new Vector3 (xPos, initialPos.y, initialPos.z);

			this.initialPos = initialPos;
			timeToMove = time;
			isMoving = true;
		}
		/// <summary>
		/// Every action returns to idle here, and subclasses reset their own flags through
		/// ControlEndAnimation.
		/// </summary>
		protected void EndAnimation(){
			PlayAnimation ("idle");
			currentState = "idle";
			isActing = false;
			ControlEndAnimation ();
		}
		protected virtual void ControlEndAnimation(){}
		public void FinishCount(){
			EndAnimation ();
		}
		public void PlayAnimation(string animationToPlay){
			refAnimator.Play (animationToPlay);
			if (animationToPlay == "damage") {
				damageParticle.Play ();
			}
			if (animationToPlay == "guardBreak") {
				guardBreakParticle.Play ();
			}
			if (animationToPlay == "defense") {
				defenseParticle.Play ();
			}
		}
	}
}
