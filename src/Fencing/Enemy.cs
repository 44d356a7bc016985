using UnityEngine;

namespace Fencing {
	/// <summary>
	/// Computer opponent; its chances and reaction delay scale with difficulty.
	/// </summary>
	public class Enemy : Fighter
	{
		[SerializeField]
		private Player refPlayer;
	
		//string of the player's state
		private string currentPlayerState;
		//difficulty of the game
		public int difficulty;
		//Chance that the enemy will selec an attack action
		private float chanceToAttack;
		//check if the enemy is deciding wich action will use
		private bool isDeciding;
		//time to call the DecideAction function
		private float timeDoDecideAction = 1f;
		//chance of blocking the attack
		private float chanceToBlock = 0.25f;
		//Default chance to attack, can vary according to the game situation
		private float defautChanceToAttack = 0.25f;
		//check if the enemy is trying to block the attack,the enemy only has 1/2 sec before the attack reaches him,
		//so only allows to try the block in that time to do not allows automatic defense
		private bool isTryingToBlock;

		public void Init(){
			base.Init ();
			timeAttack = 0.5f;
			timeShortAttack = 0.55f;
			timeDodge = 0.6332f;
			timeDefence = 0.8f;
			timeGuardBreak = 1.5f;

			// Faces left, so its forward moves decrease x.
			forwardDir = -1;
			minX = -4.75f;
			maxX = 5.82f;
			//start with the default values
			chanceToAttack = defautChanceToAttack;


		}
		// Update is called once per frame
		void Update () {
			base.Update ();
			currentPlayerState = refPlayer.CurrentState;
			//allways attack if player is in his guardBreak
			if (currentPlayerState == "guardBreak") {
				// Attacks are certain while the player is guard-broken.
				chanceToAttack = 1;
			} else {
				chanceToAttack = defautChanceToAttack;
			}
				
		}

		protected override void GetComands ()
		{
			//verifies if is defending if needed according to player's attack
			if (refPlayer.CurrentState == "attack" && !isTryingToBlock) {
				isTryingToBlock = true;
				// Only one block roll per player attack; the flag clears after half a second or
				// when an action ends.
				Invoke ("AllowBlock", 0.5f);
				if (CanDoAction (chanceToBlock) && currentState != "guardBreak") {
					int randDir = Random.Range (0, 2);
					// At the right limit a dodge could not move back, so it defends instead.
					if (transform.position.x >= maxX) {
						randDir = 0;
					}
					if (randDir == 0) {
						currentState = "defense";
					} else {
						currentState = "dodge";
					}
					CancelInvoke ("DecideAction");
					isDeciding = true;
				}
			}
			//each time enemy is idle he will decide his next action
			if (!isDeciding && currentState == "idle") {
				// Higher difficulty decides sooner, e.g. 1 second at 1, about 0.33 at 3.
				Invoke ("DecideAction", timeDoDecideAction / difficulty);
				isDeciding = true;
			}
		}
		private bool CanDoAction(float chance){
			float randomChance = Random.Range (0f, 1f);
			// Chance grows with difficulty, e.g. 0.25 at difficulty 3 gives 0.75; at 4 or more it
			// always passes.
			return randomChance <= (chance * difficulty);
		}

		private void DecideAction(){
			// The scheduled decision is dropped if an action already started meanwhile.
			if (isActing) {
				CancelInvoke ("DecideAction");
				return;
			}
			//only can decide actions if the player is doing nothing or has his guard broken
			if ((refPlayer.CurrentState == "idle" || refPlayer.CurrentState == "guardBreak") && CanDoAction (chanceToAttack)) {
				int actionIndex = Random.Range (0,2);
				if (actionIndex == 0) {
					currentState = "attack";
				} else if(actionIndex == 1) {
					currentState = "shortAttack";
				}
			} else {
				// No attack chosen, so let the next idle frame schedule another decision.
				isDeciding = false;
			}

		}

		private void AllowBlock(){
			isTryingToBlock = false;
		}

		protected override void ControlEndAnimation ()
		{
			isDeciding = false;
			isTryingToBlock = false;
		}
	}
}
