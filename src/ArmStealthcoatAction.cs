/*
 * Toggles stealth for its carrier. On a root not tagged "EnemyBody", it switches the static player
 * stealth flag on EnemySentry. On an enemy root, it switches stealth on the BlipPlaneMotor found
 * under the root's "BlipPlane" child. TriggerOn flips the state, and TriggerOut only turns it off.
 */
using System;


[Serializable]
public class ArmStealthcoatAction : ArmamentAction
{
	private UnityEngine.Transform itsTransform;

	private bool itsPlayerMode;

	private BlipPlaneMotor itsBlipPlaneMotor;

	private bool isPowerActive;

	public ArmStealthcoatAction() {}

	public override void Awake()
	{
		itsTransform = transform;
		isPowerActive = false;
	}

	public override void Start()
	{
		itsPlayerMode = itsTransform.root.tag != "EnemyBody";
		// Only enemy roots look up the blip plane; in player mode the field stays null and is
		// never used.
		itsBlipPlaneMotor = itsPlayerMode ? null : (BlipPlaneMotor)itsTransform.root.Find("BlipPlane").GetComponent(typeof(BlipPlaneMotor));
	}

	public override void Update() { }

	public override void TriggerOn()
	{
		if (isPowerActive)
		{
			isPowerActive = false;
			if (itsPlayerMode) EnemySentry.SetStealthPlayer(false); else itsBlipPlaneMotor.SetStealthMode(false);
		}
		else
		{
			isPowerActive = true;
			if (itsPlayerMode) EnemySentry.SetStealthPlayer(true); else itsBlipPlaneMotor.SetStealthMode(true);
		}
	}

	public override void TriggerOut()
	{
		if (isPowerActive)
		{
			isPowerActive = false;
			if (itsPlayerMode) EnemySentry.SetStealthPlayer(false); else itsBlipPlaneMotor.SetStealthMode(false);
		}
	}

	public override bool GetStatus() { return isPowerActive; }

	public override int GetArmamentId() { return 15; }

	public override string GetDisplayName() { return "Stealthcoat"; }

	public override bool GetOffsetMode() { return false; }

	public override UnityEngine.Vector4 GetActionRange() { return new UnityEngine.Vector4(300f, 180f, 0f, -1f); }

	public override int WreckToLevel(int theWreckCount)
	{
		int theLevel;
		if (theWreckCount < 5) theLevel = 0; else theLevel = 1;
		return theLevel;
	}

	public override void Main() {}
}
