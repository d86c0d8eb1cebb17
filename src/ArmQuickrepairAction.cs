/*
 * Repairs the parent object over time while toggled on, by passing LifeManager.AddExternalRepair
 * an amount scaled by frame time. The rate is the clamped runtime level times a luck shift of 5%
 * per luck level. It is recomputed whenever either input changes.
 */
using UnityEngine;

[System.Serializable]
public class ArmQuickrepairAction : ArmamentAction
{
	private Transform itsTransform;
	private LifeManager itsLifeManager;
	private float itsRepairRate;
	private float itsLuckShift;
	private float itsActualRepair;
	private bool isPowerActive;

	public override void Awake()
	{
		itsTransform = transform;
		itsRepairRate = 1;
		itsLuckShift = 1;
		itsActualRepair = 1;
		isPowerActive = false;
	}

	public override void Start()
	{
		// With no parent, or no LifeManager on the parent, the field stays null and Update does
		// nothing.
		itsLifeManager = (itsTransform.parent) ? itsTransform.parent.GetComponent<LifeManager>() : null;
		SetRepairRate (GetRuntimeLevel ());
	}

	public override void Update()
	{
		// Multiplying by deltaTime makes itsActualRepair a per-second amount. For example, level 2
		// with luck level 10 gives 2 × 1.5 = 3 per second.
		if (isPowerActive && itsLifeManager) itsLifeManager.AddExternalRepair(itsActualRepair * Time.deltaTime);
	}

	private void SetRepairRate(float theValue)
	{
		// Level 0 is clamped up to 0.5, so some repair still happens at the lowest level.
		itsRepairRate = Mathf.Clamp(theValue, 0.5f, 10);
		itsActualRepair = itsRepairRate * itsLuckShift;
	}
	
	public override void SetLuckLevel(int theLevel)
	{
		itsLuckShift = 1 + theLevel * 0.05f;
		itsActualRepair = itsRepairRate * itsLuckShift;
	}

	public override void TriggerOn()
	{
		// Each TriggerOn flips the state, while TriggerOut can only switch it off.
		isPowerActive = (isPowerActive) ? false : true;
	}
	
	public override void TriggerOut()
	{
		if (isPowerActive) isPowerActive = false;
	}

	public override bool GetStatus()
	{
		return isPowerActive;
	}
	
	public override int GetArmamentId()
	{
		return 46;
	}
	
	public override string GetDisplayName()
	{
		return "Quickrepair";
	}
	
	public override bool GetOffsetMode()
	{
		return false;
	}
	
	public override Vector4 GetActionRange()
	{
		return new Vector4(0, 180, 0, -1);
	}
	
	public override int WreckToLevel(int theWreckCount)
	{
		int theLevel;
		if (theWreckCount < 50) {
			if (theWreckCount < 5) theLevel = 0;
			else if (theWreckCount < 15) theLevel = 1;
			else theLevel = 2;
		}
		else {
			if (theWreckCount < 150) theLevel = 3;
			else if (theWreckCount < 500) theLevel = 4;
			else theLevel = 5;
		}
		return theLevel;
	}

	public override void Main()
	{
	}
}
