using UnityEngine;

// The enemy's eyes: measures its target (the player) from the enemy each frame, for
// EnemyMainController to hand to MainControll.
[System.Serializable]
public class EnemySentry : MonoBehaviour {
	// Set by the player's Stealthcoat: every sentry then loses sight of the player.
	private static bool isStealthPlayer = false;

	private Transform itsTransform;
	private Transform itsTarget;
	private Transform itsMonitor;
	private float itsAngle;
	private float itsDistance;
	private float itsSpeed;
	private float itsCameraDistance;
	// False until a distance has been measured, so the first speed is 0, not a jump from afar.
	private bool isMeasured;

	public virtual void Awake() {
		itsTransform = transform;
		itsTarget = null;
		itsMonitor = null;
		LoseTarget();
		itsCameraDistance = itsDistance;
	}

	public virtual void Start() {
		// The camera rides on the GameMonitor, which follows the player at z = 0.
		GameObject myMonitor = GameObject.Find("GameMonitor");
		if(myMonitor) itsMonitor = myMonitor.transform;
	}

	public virtual void Update() {
		Vector2 myVector;
		float myDistance;

		// A destroyed target compares false, so a dead player counts as out of sight.
		if(itsTarget && !isStealthPlayer) {
			// In the enemy's own frame the nose is +y; the angle is signed by x, + to the right,
			// from -180 to 180 (as EnemyE94 and EnemyX98 measure their own targets).
			myVector = itsTransform.InverseTransformDirection(itsTarget.position - itsTransform.position);
			myDistance = myVector.magnitude;
			itsAngle = myDistance < 0.0001f ? 0 : Vector2.Angle(myVector, Vector2.up) * Mathf.Sign(myVector.x);
			// Closing speed: + while the target draws nearer.
			itsSpeed = isMeasured ? (itsDistance - myDistance) / Time.deltaTime : 0;
			itsDistance = myDistance;
			isMeasured = true;
		} else {
			LoseTarget();
		}
		// The camera distance stays true under stealth: enemies use it only to idle while off screen.
		if(itsMonitor) itsCameraDistance = Vector2.Distance(itsMonitor.position, itsTransform.position);
		else itsCameraDistance = itsDistance;
	}

	// Unseen: far beyond every enemy's sight (300 at most), dead ahead and still, so chasers
	// prowl instead.
	private void LoseTarget() {
		itsAngle = 0;
		itsDistance = 10000;
		itsSpeed = 0;
		isMeasured = false;
	}

	public virtual void SetTarget(GameObject theTarget) {
		itsTarget = theTarget ? theTarget.transform : null;
		isMeasured = false;
	}

	public virtual float GetAngle() {
		return itsAngle;
	}

	public virtual float GetDistance() {
		return itsDistance;
	}

	public virtual float GetSpeed() {
		return itsSpeed;
	}

	public virtual float GetCameraDistance() {
		return itsCameraDistance;
	}

	public static void SetStealthPlayer(bool theValue) {
		isStealthPlayer = theValue;
	}
}
