using UnityEngine;

// Steers an enemy (or a shell) through its ThrustMotor. The controllers call one of its moves every
// frame; the motor keeps the last thrust and turn until the next call. Angles are in degrees from the
// nose, + to the right, as EnemySentry reports them; SetRotate(+) turns right too.
[System.Serializable]
public class EnemyNavigator : MonoBehaviour {
	private Transform itsTransform;
	private ThrustMotor itsThrustMotor;
	private EnemyGunner itsGunner; // null for armament carriers and shells
	// The prowl area; a negative range means none.
	private Vector2 itsProwlCenter;
	private float itsProwlRange;
	// Wandering holds a random turn until itsWanderTime.
	private float itsWanderRotate;
	private float itsWanderTime;

	public virtual void Awake() {
		itsTransform = transform;
		itsThrustMotor = null;
		itsGunner = null;
		itsProwlCenter = Vector2.zero;
		itsProwlRange = -1;
		itsWanderRotate = 0;
		itsWanderTime = 0;
	}

	public virtual void SetupComponents(ThrustMotor theThrustMotor, EnemyGunner theGunner) {
		itsThrustMotor = theThrustMotor;
		itsGunner = theGunner;
	}

	public virtual void SetProwlArea(Vector2 theCenter, float theRange) {
		itsProwlCenter = theCenter;
		itsProwlRange = theRange;
	}

	public virtual void MoveDirection(float theTargetAngle, float theTargetDistance, float theTargetSpeed, int theMode) {
		float myDistance;
		float myError;
		float myBearing;
		Vector2 myDirection;
		Vector2 myVelocity;

		switch(theMode) {
		case (int)EnemyNavigatorMode.SHOOTING1:
		case (int)EnemyNavigatorMode.SHOOTING2:
		case (int)EnemyNavigatorMode.SHOOTING3:
			// Without a gun the distance is 0, so armament carriers (ArmSwitcher) close right in.
			myDistance = RefGunRange() * (theMode == (int)EnemyNavigatorMode.SHOOTING1 ? 0.25f : theMode == (int)EnemyNavigatorMode.SHOOTING2 ? 0.4f : 0.55f);
			// Braking looks a second ahead at the closing speed; too close, it backs off still facing.
			myError = theTargetDistance - theTargetSpeed - myDistance;
			Steer(theTargetAngle, Mathf.Clamp(myError * 0.1f, -1, 1) * Mathf.Cos(theTargetAngle * Mathf.Deg2Rad));
			break;
		case (int)EnemyNavigatorMode.ESCAPE:
			myBearing = theTargetAngle - 180 * Mathf.Sign(theTargetAngle);
			// Facing the target it backs away; once turned it runs at full thrust.
			Steer(myBearing, Mathf.Cos(myBearing * Mathf.Deg2Rad));
			break;
		case (int)EnemyNavigatorMode.FREE:
			GoFree();
			break;
		case (int)EnemyNavigatorMode.FLYBY:
			if(!itsThrustMotor) break;
			// Runs at the target once facing it, aimed off against two seconds of its own drift across
			// the line to the target, so that a craft sliding sideways does not circle it.
			myDirection = itsTransform.TransformDirection(new Vector2(Mathf.Sin(theTargetAngle * Mathf.Deg2Rad), Mathf.Cos(theTargetAngle * Mathf.Deg2Rad)));
			myVelocity = itsThrustMotor.rigidbody.velocity;
			myBearing = RefAngle(myDirection * theTargetDistance - (myVelocity - myDirection * Vector2.Dot(myVelocity, myDirection)) * 2);
			Steer(myBearing, Mathf.Clamp01(Mathf.Cos(myBearing * Mathf.Deg2Rad)));
			break;
		case (int)EnemyNavigatorMode.DISTANCE:
			// The gun's range, or 25 for armament carriers (inside the 30 of Darkfield and the like).
			myDistance = RefGunRange();
			if(myDistance <= 0) myDistance = 25;
			myError = theTargetDistance - theTargetSpeed - myDistance;
			// The target is kept ahead when too far, abeam at the distance (circling) and astern
			// when too near.
			myBearing = 90 * (1 - Mathf.Clamp(myError * 0.1f, -1, 1)) * Mathf.Sign(theTargetAngle);
			Steer(theTargetAngle - myBearing, 0.5f + 0.5f * Mathf.Clamp01(Mathf.Abs(myError) * 0.1f));
			break;
		default: //NORMAL
			Steer(theTargetAngle, Mathf.Cos(theTargetAngle * Mathf.Deg2Rad));
			break;
		}
	}

	public virtual void GoFree() {
		// Cruises on, changing its slight turn every 1 to 3 s.
		if(itsWanderTime < Time.time) {
			itsWanderRotate = Random.Range(-0.3f, 0.3f);
			itsWanderTime = Time.time + Random.Range(1.0f, 3.0f);
		}
		if(!itsThrustMotor) return;
		itsThrustMotor.SetRotate(itsWanderRotate);
		itsThrustMotor.SetThrust(0.5f);
	}

	public virtual void GoIdle() {
		if(!itsThrustMotor) return;
		itsThrustMotor.SetRotate(0);
		itsThrustMotor.SetThrust(0);
	}

	public virtual void ProwlAround() {
		Vector2 myOffset;

		if(itsProwlRange < 0) {
			GoFree();
			return;
		}
		myOffset = itsProwlCenter - (Vector2)itsTransform.position;
		// Wanders inside the area and heads back once outside; a range of 0 circles its point.
		if(itsProwlRange < myOffset.magnitude) Steer(RefAngle(myOffset), 0.5f);
		else GoFree();
	}

	// +1 goes round clockwise, -1 anticlockwise.
	public virtual void PatrolAround(int theDirection) {
		Vector2 myRadial;
		Vector2 myCourse;
		float myRadius;

		if(itsProwlRange < 0) {
			GoFree();
			return;
		}
		myRadial = (Vector2)itsTransform.position - itsProwlCenter;
		myRadius = myRadial.magnitude;
		if(myRadius < 0.001f) {
			GoFree();
			return;
		}
		myRadial = myRadial / myRadius;
		// Along the circle of the prowl range, leaning inward when outside it and outward when inside.
		myCourse = new Vector2(myRadial.y, -myRadial.x) * theDirection
			+ myRadial * Mathf.Clamp((itsProwlRange - myRadius) / Mathf.Max(itsProwlRange * 0.5f, 10), -1, 1);
		Steer(RefAngle(myCourse), 0.5f);
	}

	public virtual void TurnLeft() {
		if(!itsThrustMotor) return;
		itsThrustMotor.SetRotate(-1);
		itsThrustMotor.SetThrust(0);
	}

	public virtual void TurnRight() {
		if(!itsThrustMotor) return;
		itsThrustMotor.SetRotate(1);
		itsThrustMotor.SetThrust(0);
	}

	// Distance from the prowl centre over the range: below 1 inside the area. 0 when there is no
	// area; a range under 1 counts as 1.
	public virtual float GetProwlError() {
		if(itsProwlRange < 0) return 0;
		return Vector2.Distance(itsTransform.position, itsProwlCenter) / Mathf.Max(itsProwlRange, 1);
	}

	// Turns toward theAngle (+ right), harder the further off it is, at the given thrust.
	private void Steer(float theAngle, float theThrust) {
		if(!itsThrustMotor) return;
		itsThrustMotor.SetRotate(Mathf.Clamp(theAngle / 45, -1, 1));
		itsThrustMotor.SetThrust(theThrust);
	}

	// The angle of a world direction from the nose, + to the right.
	private float RefAngle(Vector2 theDirection) {
		Vector2 myLocal = itsTransform.InverseTransformDirection(theDirection);
		if(myLocal.magnitude < 0.0001f) return 0;
		return Vector2.Angle(myLocal, Vector2.up) * Mathf.Sign(myLocal.x);
	}

	private float RefGunRange() {
		return itsGunner ? itsGunner.GetActionRange().x : 0;
	}
}
