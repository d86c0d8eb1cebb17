/*
 * Toggles a separate shield orb object for its carrier. Turning it on instantiates itsBody at this
 * position and configures its ShieldorbController with owner, shield level, luck and a layer. It
 * then registers the orb with the parent ThrustMotor, if one exists. Turning it off destroys the
 * orb and clears that registration. Update drops the power flag if the orb disappears by other
 * means.
 */
using System;


[Serializable]
public class ArmShieldorbAction : ArmamentAction
{
	public UnityEngine.GameObject itsBody;

	private UnityEngine.Transform itsTransform;

	/// <summary>
	/// Null when this object has no parent or the parent lacks a ThrustMotor; every use checks it
	/// first.
	/// </summary>
	private ThrustMotor itsThrustMotor;

	private int itsShieldLevel;

	private int itsLuckLevel;

	private UnityEngine.GameObject itsBodyInstance;

	private bool isPowerActive;

	public ArmShieldorbAction() {}

	public override void Awake()
	{
		itsTransform = transform;
		itsShieldLevel = 1;
		itsLuckLevel = 0;
		isPowerActive = false;
	}

	public override void Start()
	{
		itsThrustMotor = itsTransform.parent ? (ThrustMotor)itsTransform.parent.GetComponent(typeof(ThrustMotor)) : null;
		itsShieldLevel = GetRuntimeLevel();
	}

	public override void Update()
	{
		// The orb can be destroyed elsewhere; this keeps GetStatus in step, so the next TriggerOn
		// spawns a new orb instead of destroying nothing.
		if (isPowerActive && !itsBodyInstance) isPowerActive = false;
	}

	public override void SetLuckLevel(int theLevel)
	{
		itsLuckLevel = theLevel;
		// Only a live orb is updated; a later orb receives the stored luck when it spawns.
		if (itsBodyInstance) ((ShieldorbController)itsBodyInstance.GetComponent(typeof(ShieldorbController))).SetShieldLevel(itsShieldLevel, itsLuckLevel);
	}

	public override void TriggerOn()
	{
		ShieldorbController itsShieldController;
		if (isPowerActive)
		{
			isPowerActive = false;
			if (itsBodyInstance) UnityEngine.Object.Destroy(itsBodyInstance);
			if (itsThrustMotor) itsThrustMotor.SetShieldObject(null);
		}
		else
		{
			isPowerActive = true;
			itsBodyInstance = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(itsBody, itsTransform.position, UnityEngine.Quaternion.identity);
			itsShieldController = (ShieldorbController)itsBodyInstance.GetComponent(typeof(ShieldorbController));
			itsShieldController.SetOwner(gameObject);
			itsShieldController.SetShieldLevel(itsShieldLevel, itsLuckLevel);
			{
				// Layer 11 maps to 12 and 13 maps to 14; any other layer is passed through
				// unchanged.
				int theLayer = gameObject.layer;
				if (theLayer == 11)
				{
					((ShieldorbController)itsBodyInstance.GetComponent(typeof(ShieldorbController))).SetLayer(12);
				}
				else
				{
					if (theLayer == 13)
					{
						((ShieldorbController)itsBodyInstance.GetComponent(typeof(ShieldorbController))).SetLayer(14);
					}
					else
					{
						((ShieldorbController)itsBodyInstance.GetComponent(typeof(ShieldorbController))).SetLayer(gameObject.layer);
					}
				}
			}
			if (itsThrustMotor) itsThrustMotor.SetShieldObject(itsBodyInstance);
		}
	}

	public override void TriggerOut()
	{
		if (isPowerActive)
		{
			isPowerActive = false;
			if (itsBodyInstance) UnityEngine.Object.Destroy(itsBodyInstance);
			if (itsThrustMotor) itsThrustMotor.SetShieldObject(null);
		}
	}

	public override bool GetStatus() { return isPowerActive; }

	public override int GetArmamentId() { return 63; }

	public override string GetDisplayName() { return "Shieldorb"; }

	public override bool GetOffsetMode() { return false; }

	public override UnityEngine.Vector4 GetActionRange() { return new UnityEngine.Vector4(30f, 180f, 0f, -1f); }

	public override int WreckToLevel(int theWreckCount)
	{
		int theLevel;
		if (theWreckCount < 50)
		{
			// Example: 20 wrecks gives level 2, 150 gives 4, and 500 or more gives 5.
			if (theWreckCount < 5) theLevel = 0; else if (theWreckCount < 15) theLevel = 1; else theLevel = 2;
		}
		else
		{
			if (theWreckCount < 150) theLevel = 3; else if (theWreckCount < 500) theLevel = 4; else theLevel = 5;
		}
		return theLevel;
	}

	public override void Main() {}
}
