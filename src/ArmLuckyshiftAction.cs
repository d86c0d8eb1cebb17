/*
 * Toggles an external luck bonus on the LuckManager found on the parent object. Each TriggerOn
 * flips the state, passing the runtime level as luck when on and 0 when off, while TriggerOut only
 * ever switches it off. Start must run first to find the manager and read the level; with no
 * parent or no manager, only the status flag changes.
 */
using UnityEngine;

public class ArmLuckyshiftAction : ArmamentAction
{
	private Transform itsTransform;
	private LuckManager itsLuckManager;
	private int itsLuckLevel;
	private bool isPowerActive;

	public override void Awake()
	{
		itsTransform = transform;
		isPowerActive = false;
	}

	public override void Start()
	{
		Transform itsParent;
		itsParent = itsTransform.parent;
		if(itsParent){ itsLuckManager = (LuckManager)itsParent.GetComponent(typeof(LuckManager)); }
		itsLuckLevel = GetRuntimeLevel();
	}

	//In
	public override void TriggerOn()
	{
		// This acts as a toggle, not a hold: a second press clears the bonus by passing 0.
		if(isPowerActive == true){ isPowerActive = false; if(itsLuckManager){ itsLuckManager.SetExternalLuck(0); } }
		else{ isPowerActive = true; if(itsLuckManager){ itsLuckManager.SetExternalLuck(itsLuckLevel); } }
	}

	//Out
	public override void TriggerOut()
	{
		if(isPowerActive == true){ isPowerActive = false; if(itsLuckManager){ itsLuckManager.SetExternalLuck(0); } }
	}

	public override bool GetStatus() { return isPowerActive; }
	public override int GetArmamentId() { return 7; }
	public override string GetDisplayName() { return "Luckyshift"; }
	public override bool GetOffsetMode() { return false; }

	public override Vector4 GetActionRange() { return new Vector4(0, 180, 0, -1); }	//Y:AngularReach, W:StatusTime(infinity)
	/// <summary>
	/// Counts below 3 give 0, 3 to 9 give 1, and 10 or more give 2.
	/// </summary>
	public override int WreckToLevel(int theWreckCount)
	{
		int itsLevel;
		if(theWreckCount < 3){ itsLevel = 0; }
		else if(theWreckCount < 10){ itsLevel = 1; }
		else{ itsLevel = 2; }		//10=<x
		return itsLevel;
	}
}
