/*
 * Fires a fan of particles in repeated bursts while the trigger is held. Awake builds a shared
 * table of 239 velocities once. TriggerOn starts a coroutine that, every 0.333 seconds while
 * firing stays active, plays the sound, starts the emitter motor and emits one particle per table
 * entry.
 */
using System;


[Serializable]
public class ArmSilverpulseAction : ArmamentAction
{
	/// <summary>
	/// Static, so every instance shares the table and only the first Awake fills it.
	/// </summary>
	private static UnityEngine.Vector3[] itsVelocityTable;

	private UnityEngine.Transform itsTransform;

	private UnityEngine.AudioSource itsAudioSource;

	private UnityEngine.ParticleEmitter itsEmitter;

	private ParticleEmitterMotor itsEmitterMotor;

	private bool isFireActive;

	private bool isFireBusy;

	public ArmSilverpulseAction() {}

	static ArmSilverpulseAction() {}

	public override void Awake()
	{
		int i;
		float theAngle;
		if (itsVelocityTable == null)
		{
			itsVelocityTable = new UnityEngine.Vector3[239];
			for (i = 0; i < 239; i++)
			{
				// The index is mapped to -119/120 to 119/120, then through asin and doubled,
				// giving angles up to about ±2.88 radians. With cos + 1.1, the y component stays
				// positive. The speed scale cycles from 29.5 to 31.6. For example, i = 119 gives
				// angle 0, and (0, 2.1, 0) × 30.2 = (0, 63.42, 0).
				theAngle = UnityEngine.Mathf.Asin((i - 119) / 120f) * 2;
				itsVelocityTable[i] = new UnityEngine.Vector3(UnityEngine.Mathf.Sin(theAngle), UnityEngine.Mathf.Cos(theAngle) + 1.1f, 0f) * (29.5f + (UnityEngine.Mathf.PingPong(i, 3) * 0.7f));
			}
		}
		itsTransform = transform;
		itsAudioSource = audio;
		isFireActive = false;
	}

	public override void Start()
	{
		// Layer 11 selects "FireEmitterP"; every other layer selects "FireEmitterE".
		itsEmitter = itsTransform.Find(gameObject.layer != 11 ? "FireEmitterE" : "FireEmitterP").particleEmitter;
		itsEmitter.GetComponent<RadiusDamage>().SetPowerRate(GetRuntimeLevel());
		itsEmitterMotor = itsEmitter.GetComponent<ParticleEmitterMotor>();
	}

	public override void TriggerOn()
	{
		if (!isFireActive)
		{
			isFireActive = true;
			StartCoroutine_Auto(FireSequence());
		}
	}

	public override void TriggerOff()
	{
		if (isFireActive) isFireActive = false;
	}

	private System.Collections.IEnumerator FireSequence()
	{
		// Stops a second loop from starting if the trigger is released and pressed again within
		// one wait. The running loop simply carries on.
		if (!isFireBusy)
		{
			isFireBusy = true;
			while (isFireActive)
			{
				itsAudioSource.Play();
				itsEmitterMotor.StartCoroutine_Auto(itsEmitterMotor.ParticleStart());
				foreach (UnityEngine.Vector3 theVelocity in itsVelocityTable) itsEmitter.Emit(UnityEngine.Vector3.zero, theVelocity, 0.5f, 0.3f, UnityEngine.Color.white);
				yield return new UnityEngine.WaitForSeconds(0.333f);
			}
			isFireBusy = false;
		}
	}

	public override bool GetStatus() { return isFireActive; }

	public override int GetArmamentId() { return 40; }

	public override string GetDisplayName() { return "Silverpulse"; }

	public override UnityEngine.Vector4 GetActionRange() { return new UnityEngine.Vector4(20f, 30f, 0.32f, 0f); }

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
