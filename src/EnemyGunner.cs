using UnityEngine;

// Pulls an enemy's armament trigger while the target is inside the armament's action range. The
// controllers call FireDirection every frame they want to shoot; a frame without a call releases.
[System.Serializable]
public class EnemyGunner : MonoBehaviour {
	private ArmamentAction itsArmamentAction;
	// x range, y half angle in degrees, w trigger cycle: 0 held, > 0 seconds a shot, < 0 toggle.
	private Vector4 itsActionRange;
	// The frame of the last FireDirection that found the target in range.
	private int itsFireFrame;
	private bool isFireActive;
	private float itsCycleStart;

	public virtual void Awake() {
		itsArmamentAction = null;
		itsActionRange = Vector4.zero;
		itsFireFrame = -1;
		isFireActive = false;
		itsCycleStart = 0;
	}

	// After every Update, so this frame's FireDirection calls are all in.
	public virtual void LateUpdate() {
		bool isInRange;
		float myCycle;

		if(!itsArmamentAction) return;
		isInRange = itsFireFrame == Time.frameCount;
		// Idle, the trigger is left alone; it is released on the frame the target is lost.
		if(!isInRange && !isFireActive) return;
		myCycle = itsActionRange.w;
		if(myCycle < 0) {
			// A toggle changes state at each press, so it is pressed only when its state is wrong.
			if(isInRange != itsArmamentAction.GetStatus()) {
				itsArmamentAction.SetTrigger(true);
				itsArmamentAction.SetTrigger(false);
			}
		} else if(0 < myCycle) {
			// Held for the first half of each cycle and released for the second, so each cycle fires
			// one shot (a charged beam charges while held and fires on release).
			if(isInRange && !isFireActive) itsCycleStart = Time.time;
			itsArmamentAction.SetTrigger(isInRange && Mathf.Repeat(Time.time - itsCycleStart, myCycle) < myCycle * 0.5f);
		} else {
			itsArmamentAction.SetTrigger(isInRange);
		}
		isFireActive = isInRange;
	}

	public virtual void SetupArmament(ArmamentAction theArmamentAction) {
		itsArmamentAction = theArmamentAction;
		itsActionRange = theArmamentAction ? theArmamentAction.GetActionRange() : Vector4.zero;
	}

	public virtual void FireDirection(float theAngle, float theDistance, float theSpeed) {
		if(!itsArmamentAction) return;
		// A range of 0 reaches anywhere; straight beams (half angle 0) get 5 degrees of aim.
		if((itsActionRange.x <= 0 || theDistance <= itsActionRange.x) && Mathf.Abs(theAngle) <= Mathf.Max(itsActionRange.y, 5)) {
			itsFireFrame = Time.frameCount;
		}
	}

	// For EnemyNavigator, which keeps its distance by the gun's range.
	public virtual Vector4 GetActionRange() {
		return itsActionRange;
	}
}
