using UnityEngine;

namespace Lift {
	/// <summary>
	/// Moves the balance marker up and down, drifting in a random direction that the device tilt
	/// counters.
	/// </summary>
	public class BalanceBar : MonoBehaviour
	{

		[SerializeField]
		private GameObject marker;
		[SerializeField]
		private ControlGame refControlGame;
		[SerializeField]
		private ControlIntputs controlInputs;
		//speed of the marker
		private float speed = 0.01f;
		//direction of the mvoement
		private float direction = 1;
		//max time for the marker to stay moving at the same direction
		private float maxTimeToChangeDirection = 4;
		//min time to change direction
		private float minTimeToChangeDirection = 0.5f;
		//the maximun distance that the markr is able to move
		private float maxDistanceToCenter = 113;
		//speed given by the acelerometer of the device
		private float acelerometerSpeed;
		private float maxAngleAcelerometer = 0.5f;
		//time to triggert the DefineTimeToChangeDirection
		private float timeToChangeDirection;

		private void OnEnable(){
			//increases the speed acording to the difficulty
			speed += refControlGame.Difficulty*0.3f;
			maxTimeToChangeDirection -= refControlGame.Difficulty/10f;
			if (maxTimeToChangeDirection < 1.5f) {
				maxTimeToChangeDirection = 1.5f;
			}
			// Starts from the current speed; Update replaces it every frame.
			acelerometerSpeed = speed;
			//automaticalla active the change of direction
			timeToChangeDirection = DefineTimeToChangeDirection ();
			float randDir = Random.Range (-1.0f, 1.0f);
			float pos = maxDistanceToCenter * randDir;
			float rand = Random.Range (50, -50);
			// Marker starts near the middle, at 113 plus a random offset within 50.
			marker.GetComponent <RectTransform> ().anchoredPosition = new Vector3 (marker.GetComponent <RectTransform> ().anchoredPosition.x,maxDistanceToCenter + rand,0);
			Invoke ("ChangeDirection", timeToChangeDirection);
		}

		private void Update(){
			//get the data from de device acelerometer and gets the amount of force peformend on him.
			acelerometerSpeed = SetAcelerometerSpeed();
			// Drift minus tilt; tilting against the drift slows the marker down.
			var speedOffset = (speed * direction) - acelerometerSpeed;
			// Scaled by deltaTime times desiredFrameRate so the speed stays the same at any frame
			// rate.
			var markerY = marker.GetComponent <RectTransform> ().anchoredPosition.y + (speedOffset*-1) * Time.deltaTime * GameManager.desiredFrameRate;

			// Kept between 10 and 226, which is twice the center distance.
			if (markerY > maxDistanceToCenter*2)
				markerY = maxDistanceToCenter*2;
			if (markerY < 10)
				markerY = 10;
			marker.GetComponent <RectTransform> ().anchoredPosition = new Vector3 (marker.GetComponent <RectTransform> ().anchoredPosition.x,markerY,0);
		}

		private float SetAcelerometerSpeed(){
			var acelAngle = controlInputs.GetAcelerometterAngle ();
			float angleAc = acelAngle.x;
			float rateOfAngle = angleAc/maxAngleAcelerometer;
			if (rateOfAngle > 1) {
				rateOfAngle = 1;
			}else if(rateOfAngle < -1){
				rateOfAngle = -1;
			}
			// Tilt of 0.5 or more gives full force; 14 times speed lets a full tilt overcome the
			// drift, e.g. 12.74 against 0.91.
			return 14*(speed*rateOfAngle);
		}
		/// <summary>
		/// Return a random number for the next time that the marker changes his direction
		/// </summary>
		/// <returns>The time to change direction.</returns>
		private float DefineTimeToChangeDirection(){
			return Random.Range (minTimeToChangeDirection, maxTimeToChangeDirection);
		}
		/// <summary>
		/// Change the direction of the marker and schedule the next change.
		/// </summary>
		private void ChangeDirection(){
			// Reschedules itself, so the drift keeps flipping until the object is disabled or
			// invokes are cancelled.
			direction *= -1;
			timeToChangeDirection = DefineTimeToChangeDirection ();
			Invoke ("ChangeDirection", timeToChangeDirection);
		}

		public float GetMarkerPosition(){
			return marker.GetComponent <RectTransform> ().anchoredPosition.y;
		}
	}
}
