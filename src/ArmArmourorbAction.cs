/*
 * Spawns a separate shield orb and keeps it in step with this armament. TriggerOn toggles between
 * instantiating the orb and destroying it, and each time registers or clears it as the parent
 * thrust motor's shield object. The new orb is given its owner, shield level, luck level and a
 * layer. Update drops the active flag once the orb has been destroyed elsewhere, and SetLuckLevel
 * pushes new luck values into a live orb.
 */
using UnityEngine;

[System.Serializable]
public class ArmArmourorbAction : ArmamentAction
{
	public GameObject itsBody;
	Transform itsTransform;
	ThrustMotor itsThrustMotor;
	int itsShieldLevel;
	int itsLuckLevel;
	GameObject itsBodyInstance;
	bool isPowerActive;

	public override void Awake ()
	{
		itsTransform = transform;
		itsShieldLevel = 1;
		itsLuckLevel = 0;
		isPowerActive = false;
	}

	public override void Start ()
	{
		itsThrustMotor = (itsTransform.parent) ? (ThrustMotor)itsTransform.parent.GetComponent (typeof(ThrustMotor)) : null;
		// The runtime level replaces the default shield level of 1 set in Awake.
		itsShieldLevel = GetRuntimeLevel ();
	}

	public override void Update ()
	{
		// A destroyed orb tests false through Unity's object check, so the flag is cleared and the
		// next TriggerOn spawns a fresh orb instead of trying to destroy one.
		if (isPowerActive && (!itsBodyInstance)) {
			isPowerActive = false;
		}
	}

	public override void SetLuckLevel (int theLevel)
	{
		itsLuckLevel = theLevel;
		if (itsBodyInstance) {
			((ArmourorbController)itsBodyInstance.GetComponent (typeof(ArmourorbController)))
				.SetShieldLevel (itsShieldLevel, itsLuckLevel);
		}
	}

	public override void TriggerOn ()
	{
		ArmourorbController aCtrl = null;
		if (isPowerActive) {
			isPowerActive = false;
			if (itsBodyInstance) {
				Destroy (itsBodyInstance);
			}
			if (itsThrustMotor) {
				itsThrustMotor.SetShieldObject (null);
			}
		} else {
			isPowerActive = true;
			itsBodyInstance = (GameObject)Instantiate (itsBody, itsTransform.position, Quaternion.identity);
			aCtrl = (ArmourorbController)itsBodyInstance.GetComponent (typeof(ArmourorbController));
			aCtrl.SetOwner (gameObject);
			aCtrl.SetShieldLevel (itsShieldLevel, itsLuckLevel);
			// Owner layer 11 gives the orb layer 12, and 13 gives 14; any other layer is copied
			// unchanged.
			switch (gameObject.layer) {
			case 11:
				((ArmourorbController)itsBodyInstance.GetComponent (typeof(ArmourorbController)))
					.SetLayer (12);
				break;
			case 13:
				((ArmourorbController)itsBodyInstance.GetComponent (typeof(ArmourorbController)))
					.SetLayer (14);
				break;
			default:
				((ArmourorbController)itsBodyInstance.GetComponent (typeof(ArmourorbController)))
					.SetLayer (gameObject.layer);
				break;
			}
			if (itsThrustMotor) {
				itsThrustMotor.SetShieldObject (itsBodyInstance);
			}
		}
	}

	public override void TriggerOut ()
	{
		if (isPowerActive) {
			isPowerActive = false;
			if (itsBodyInstance) {
				Destroy (itsBodyInstance);
			}
			if (itsThrustMotor) {
				itsThrustMotor.SetShieldObject (null);
			}
		}
	}

	public override bool GetStatus ()
	{
		return isPowerActive;
	}

	public override int GetArmamentId ()
	{
		return 21;
	}

	public override string GetDisplayName ()
	{
		return "Armourorb";
	}

	public override bool GetOffsetMode ()
	{
		return false;
	}

	public override Vector4 GetActionRange ()
	{
		return new Vector4 (30, 180, 0, -1);
	}

	public override int WreckToLevel (int theWreckCount)
	{
		// Wreck counts map to levels as follows: below 5 gives 0, 5 to 14 gives 1, 15 to 49 gives
		// 2, and 50 and up gives 3. For example, 20 wrecks gives 2.
		if (theWreckCount < 15) {
			if (theWreckCount < 5) {
				return 0;
			} else {
				return 1;
			}
		} else {
			if (theWreckCount < 50) {
				return 2;
			} else {
				return 3;
			}
		}
	}
}
