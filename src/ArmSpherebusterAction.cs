/*
 * Fires one shell per trigger press, with a cooldown. TriggerOn starts a coroutine that raises a
 * flag. The next FixedUpdate consumes the flag by instantiating the shell at this pose, parented
 * here, on this object's layer, with shell level and luck applied. The coroutine then waits 1.95
 * seconds and for the flag to clear before another shot is allowed.
 */
using System;


[Serializable]
public class ArmSpherebusterAction : ArmamentAction
{
	public UnityEngine.GameObject itsSpherebuster;

	private UnityEngine.Transform itsTransform;

	private int itsShellLevel;

	private int itsLuckLevel;

	private bool itsFireTrigger;

	private bool isFireActive;

	public ArmSpherebusterAction() {}

	public override void Awake()
	{
		itsTransform = transform;
		itsShellLevel = 1;
		itsLuckLevel = 0;
		itsFireTrigger = false;
		isFireActive = false;
	}

	public override void Start() { itsShellLevel = GetRuntimeLevel(); }

	public override void FixedUpdate()
	{
		UnityEngine.GameObject itsShell;
		if (itsFireTrigger)
		{
			itsShell = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(itsSpherebuster, itsTransform.position, itsTransform.rotation);
			itsShell.transform.parent = itsTransform;
			itsShell.layer = gameObject.layer;
			// The child named "Spherebuster" is given the same layer, since setting the root's
			// layer does not change its children.
			itsShell.transform.Find("Spherebuster").gameObject.layer = gameObject.layer;
			((SpherebusterController)itsShell.GetComponent(typeof(SpherebusterController))).SetShellLevel(itsShellLevel, itsLuckLevel);
			itsFireTrigger = false;
		}
	}

	/// <summary>
	/// Affects only shells spawned after this call.
	/// </summary>
	public override void SetLuckLevel(int theLevel) { itsLuckLevel = theLevel; }

	public override void TriggerOn()
	{
		if (!isFireActive) StartCoroutine_Auto(FireSequence());
	}

	private System.Collections.IEnumerator FireSequence()
	{
		isFireActive = true;
		itsFireTrigger = true;
		yield return new UnityEngine.WaitForSeconds(1.95f);
		while (itsFireTrigger) yield return null;
		isFireActive = false;
	}

	public override bool GetStatus() { return isFireActive; }

	public override int GetArmamentId() { return 17; }

	public override string GetDisplayName() { return "Spherebuster"; }

	public override bool GetOffsetMode() { return false; }

	public override UnityEngine.Vector4 GetActionRange() { return new UnityEngine.Vector4(18f, 180f, 0.05f, 2f); }

	public override int WreckToLevel(int theWreckCount)
	{
		int theLevel;
		if (theWreckCount < 50)
		{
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
