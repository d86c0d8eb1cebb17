using UnityEngine;

// Turns an enemy's armament on and off for the controllers that use it as a field, shield or aura
// rather than aiming it (EnemyGunner aims).
[System.Serializable]
public class EnemyArmSwitcher : MonoBehaviour {
	private ArmamentAction itsArmamentAction;
	// GetActionRange().w: 0 held, > 0 seconds a shot, < 0 toggle.
	private float itsCycle;
	private float itsCycleStart;
	private bool isSwitchOn;

	public virtual void Awake() {
		itsArmamentAction = null;
		itsCycle = 0;
		itsCycleStart = 0;
		isSwitchOn = false;
	}

	public virtual void Update() {
		// A shot armament fires once per press, so while on it is pressed for the first half of each
		// cycle and released for the second.
		if(itsArmamentAction && isSwitchOn && 0 < itsCycle) {
			itsArmamentAction.SetTrigger(Mathf.Repeat(Time.time - itsCycleStart, itsCycle) < itsCycle * 0.5f);
		}
	}

	public virtual void SetupArmament(ArmamentAction theArmamentAction) {
		itsArmamentAction = theArmamentAction;
		itsCycle = theArmamentAction ? theArmamentAction.GetActionRange().w : 0;
	}

	public virtual void SwitchArmament(bool theValue) {
		if(!itsArmamentAction) return;
		if(itsCycle < 0) {
			// A toggle changes state at each press, so it is pressed only when its state differs; the
			// state also tells when a shield orb has been shot away.
			if(theValue != itsArmamentAction.GetStatus()) {
				itsArmamentAction.SetTrigger(true);
				itsArmamentAction.SetTrigger(false);
			}
		} else {
			if(theValue && !isSwitchOn) itsCycleStart = Time.time;
			itsArmamentAction.SetTrigger(theValue);
		}
		isSwitchOn = theValue;
	}

	public virtual bool GetArmamentStatus() {
		return itsArmamentAction ? itsArmamentAction.GetStatus() : false;
	}
}
