using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class ArmFirearchAction : ArmamentAction  {

	// Table of velocity on each angle in the fan.
	static private Vector3[]	itsVelocityTable;

	// Transform
	private Transform	itsTransform;

	// Fire audio source
	private AudioSource	itsAudioSource;

	// Fire emitter
	private ParticleEmitter	itsEmitter;

	// Particle emitter motor
	private ParticleEmitterMotor	itsEmitterMotor;

	// Effect emitter
	private ParticleEmitter	itsEfffect;

	// Fire status
	private bool	isFireActive;

	// Constructor
	public ArmFirearchAction()
	{
	}

	// Static constructor
	static ArmFirearchAction()
	{
	}

	// Awake
	public override void Awake()
	{
		// Index into the velocity table
		int	theIndex;

		// Angle
		float	theAngle;

		// If the velocity table is not build yet
		if (itsVelocityTable == null)
		{
			// Build the velocity table
			itsVelocityTable	= new Vector3[201];
			// The table is static, so it is built by the first instance to wake and then shared by
			// every Firearch.
			for (theIndex = 0; theIndex < 201; ++theIndex)
			{
				// Angle in degrees is converted to radians; index 0 gives -60° and index 200 gives
				// +60°, so the fan spans 120° in 0.6° steps.
				theAngle	= (theIndex * 0.6f - 60) * Mathf.Deg2Rad;
				// Repeat(theIndex, 2) alternates 0 and 1, so even entries have speed 49 and odd
				// entries have speed 51, staggering neighbouring particles.
				itsVelocityTable[theIndex] = new Vector3(Mathf.Sin(theAngle), Mathf.Cos(theAngle), 0) *
					(49 + Mathf.Repeat(theIndex, 2) * 2);
			}
		}
		// Get components
		itsTransform		= transform;
		// This may be null; FireSequence checks it before playing.
		itsAudioSource		= audio;

		// Initialize status
		isFireActive		= false;
	}

	// Start
	public override void Start()
	{
		// Get emitter for instantiate particles
		itsEmitter	= itsTransform.Find("FireEmitter" + (gameObject.layer != 11 ? "E" : "P")).particleEmitter;

		// Modify power rate
		itsEmitter.GetComponent<RadiusDamage>().SetPowerRate(GetRuntimeLevel());

		// Get motor to emit particle
		itsEmitterMotor		= itsEmitter.GetComponent<ParticleEmitterMotor>();

		// Find effect emitter
		itsEfffect		= itsTransform.Find("EffectEmitter").particleEmitter;
	}

	// Fire on
	public override void TriggerOn()
	{
		// If this armament is available
		if (!isFireActive)
			// Start sequence
			StartCoroutine(FireSequence());
	}

	// Fire Sequence
	private IEnumerator FireSequence()
	{
		// Fire status
		isFireActive		= true;

		// If there is a audio source for this armament
		if (itsAudioSource)
			// Play an sound
			itsAudioSource.Play();

		// Start to emit effect
		itsEfffect.Emit();

		// Let the emitter motor to emit fire
		itsEmitterMotor.StartCoroutine(itsEmitterMotor.ParticleStart());

		// Emit fire in very fine intervals
		foreach (Vector3 theVelocity in itsVelocityTable)
			itsEmitter.Emit(Vector3.zero, theVelocity, 1, 0.68f, Color.white);

		// Terminate sound about 1 second later
		yield return new WaitForSeconds(0.95f);

		// Fire status
		isFireActive	= false;
	}

	// Get armament status
	public override bool GetStatus(	)
	{
		// This stays true for 0.95 s after each trigger, and TriggerOn ignores presses until then.
		return isFireActive;
	}

	// Get unique id of this armament
	public override int GetArmamentId()
	{
		return 52;
	}

	// Get display name
	public override string GetDisplayName()
	{
		return "Firearch";
	}

	// Get state Range of this mode.
	public override Vector4 GetActionRange()
	{
		// The meaning of the components is defined by the caller; the values are specific to this
		// weapon.
		return new Vector4(30, 60, 1, 0.7f);
	}

	// Get new mode level
	public override int WreckToLevel(int theWreckCount)
	{
		int	theLevel;

		// The thresholds are 5, 15, 50, 150 and 500 wrecks, giving levels 0 to 5, for example 20
		// wrecks gives level 2.
		if (theWreckCount < 50)
			if (theWreckCount < 5)		theLevel = 0;
			else if (theWreckCount < 15)	theLevel = 1;
			else				theLevel = 2;
		else if (theWreckCount < 150)		theLevel = 3;
		else if (theWreckCount < 500)		theLevel = 4;
		else					theLevel = 5;

		return theLevel;
	}

	// Main function
	public override void Main()
	{
	}
}
