using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class ArmFiresneezeAction : ArmamentAction  {

	// Table of velocity on each angle in the fan.
	static private Vector3[]	itsVelocityTable;

	// Transform
	private Transform	itsTransform;

	// Thrust motor
	private ThrustMotor	itsThrustMotor;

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
	public ArmFiresneezeAction()
	{
	}

	// Static constructor
	static ArmFiresneezeAction()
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
			itsVelocityTable	= new Vector3[101];
			// The table is built only by the first instance to wake and is shared afterwards.
			for (theIndex = 0; theIndex < 101; ++theIndex)
			{
				// Index 0 gives -30° and index 100 gives +30°, a 60° fan in 0.6° steps.
				theAngle	= (theIndex * 0.6f - 30) * Mathf.Deg2Rad;
				// Speeds are random between 50 and 100, but the table is static, so the pattern is
				// drawn once and then repeats on every shot.
				itsVelocityTable[theIndex] = new Vector3(Mathf.Sin(theAngle), Mathf.Cos(theAngle), 0) *
					(75 + UnityEngine.Random.Range(-25f, 25f));
			}
		}
		// Get components
		itsTransform		= transform;
		// This may be null; the sequence plays sound only when it is present.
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
		itsEmitter.GetComponent<CompositeDamage>().SetPowerRate(GetRuntimeLevel());

		// Get motor to emit particle
		itsEmitterMotor		= itsEmitter.GetComponent<ParticleEmitterMotor>();

		// Find effect emitter
		itsEfffect		= itsTransform.Find("EffectEmitter").particleEmitter;

		// If there is parent object which has thrust motor
		if (itsTransform.parent)
			// Get thrust motor
			itsThrustMotor	= itsTransform.parent.GetComponent<ThrustMotor>();
		else
			// Initialize as null
			itsThrustMotor	= null;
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
			itsEmitter.Emit(Vector3.zero, theVelocity, 1.0f, 0.3f, Color.white);

		// If there is a thrust motor
		if (itsThrustMotor)
			// Add external force to pushback
			itsThrustMotor.AddExternalForce(-itsTransform.up * 1000);

		// Wait before next fire
		yield return new WaitForSeconds(4.95f);

		// Fire status
		isFireActive	= false;
	}

	// Get armament status
	public override bool GetStatus(	)
	{
		// This is true for 4.95 s after each shot, so the weapon fires at most once in that time.
		return isFireActive;
	}

	// Get unique id of this armament
	public override int GetArmamentId()
	{
		return 2;
	}

	// Get display name
	public override string GetDisplayName()
	{
		return "Firesneeze";
	}

	// Get state Range of this mode.
	public override Vector4 GetActionRange()
	{
		return new Vector4(30, 30, 5, 0.3f);
	}

	// Get new mode level
	public override int WreckToLevel(int theWreckCount)
	{
		int	theLevel;

		// This weapon uses a shorter scale: fewer than 2 wrecks gives level 0, 2 to 4 gives 1, 5
		// to 9 gives 2, and 10 or more gives 3.
		if (theWreckCount < 5)
			if (theWreckCount < 2)		theLevel = 0;
			else				theLevel = 1;
		else if (theWreckCount < 10)		theLevel = 2;
		else					theLevel = 3;

		return theLevel;
	}

	// Main function
	public override void Main()
	{
	}
}
