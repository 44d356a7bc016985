/*
 * Turns the player's swipes into fencing actions and resolves contact with the enemy's colliders
 * into points, guard breaks or a clash. The isColliding flag debounces contact, so each touch is
 * resolved once per timeDamage window.
 */
using UnityEngine;
namespace Fencing {
	public class Player : Fighter
	{
		[SerializeField]
		private ControlIntputs refInput;
		[SerializeField]
		private Enemy enemy;
		[SerializeField]
		private ControlGame refControlGame;
		[SerializeField]
		private SoundEvent voices;

		public SoundEvent Voices {
			get { return voices; }
		}
	
		private bool isColliding;
		public void Init(){
			base.Init ();
			timeAttack = 0.5f;
			timeDodge = 0.6332f;
			timeDefence = 0.5f;
			timeDamage = 0.5f;
			timeGuardBreak = 1f;
		}
		// Update is called once per frame
		private void Update () {
			base.Update ();
		}

		protected override void GetComands ()
		{
			// Swipes only start an action from idle, and any direction containing "Up" counts as
			// defense.
			Swipe swipe = refInput.GetSwipe (false);
			if (swipe == null)
				return;
			if (currentState == "idle") {
				if (swipe.Direction.Contains ("Up")) {
					currentState = "defense";
				}
				if (swipe.Direction == "Left") {
					currentState = "dodge";
				}
				if (swipe.Direction == "Right") {
					currentState = "attack";
				}
			} 
		}
		/// <summary>
		/// Raises the trigger stay2d event.
		/// </summary>
		/// <param name="other">Other.</param>
		private void OnTriggerStay2D(Collider2D other){
			//DefautCollision was created to secure hitstun, since we are cancelling his attack upon taking damage.
			if (isColliding) {
				return;
			}

			if (other.name == "attackCollider" || other.name =="Stivie") {
				//player taking damage
				if (enemy.CurrentState == "attack" || enemy.CurrentState == "shortAttack") {
					// The hit is resolved a quarter second later by AttackCollision, using
					// whatever state the player has reached by then.
					Invoke ("AttackCollision", 0.25f);
					DefautCollision ();
				}

				//player scores
				if (enemy.CurrentState == "idle" || enemy.CurrentState == "guardBreak") {
					if (currentState == "attack") {
						enemy.CurrentState = "damage";
						// Clearing IsActing lets Fighter.ControlState start the damage animation
						// on the enemy's next Update instead of waiting for its current action to
						// end.
						enemy.IsActing = false;
						refControlGame.PlayerScore += 1;
						DefautCollision ();
					}
				}
					
				//player gets his guard broken
				if (enemy.CurrentState == "defense" && currentState == "attack") {
					isActing = false;
					currentState = "guardBreak";
					voices.PlayVoice ("StivieGuardBreak");
					refSound.RandomizeEffect ("Clash");
					DefautCollision ();
				}
			}
		}
		private void AllowCollision(){
			isColliding = false;
		}
		private void DefautCollision(){
			isColliding = true;
			// Init sets timeDamage to 0.5 s, so further contacts are ignored for that long.
			Invoke ("AllowCollision", timeDamage);
		}
		private void AttackCollision(){
			// Idle or guard-broken means the player was open, so the enemy scores. Attacking at
			// the same moment is a clash that breaks both guards. Defending breaks only the
			// enemy's guard.
			if (currentState == "idle" || currentState == "guardBreak") {
				currentState = "damage";
				voices.PlayVoice ("DamageOsmar");
				isActing = false;
				refControlGame.EnemyScore += 1;
			}

			if (currentState == "attack") {
				refSound.RandomizeEffect ("Clash");
				isActing = false;
				enemy.IsActing = false;
				currentState = "guardBreak";
				enemy.CurrentState = "guardBreak";
			}

			if (currentState == "defense") {
				voices.PlayVoice ("OsmarGuardBreak");
				refSound.RandomizeEffect ("Clash");
				//no damage was taken yet so sets every action to idle
				enemy.IsActing = false;
				enemy.CurrentState = "guardBreak";
			}
		}

	}
}
