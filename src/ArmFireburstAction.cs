using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Fires from four emitters in rotation, so a new burst can start while earlier ones are still
/// running.
/// </summary>
[Serializable]
public class ArmFireburstAction : ArmamentAction  {

	// Transform
	private Transform	itsTransform;

	// Fire audio source
	private AudioSource	itsAudioSource;

	// Fire emitter
	private GameObject[]	itsEmitter;

	// Particle emitter motor
	private ParticleEmitterMotor[]	itsEmitterMotor;

	// Current emitter
	private int	itsCurrentEmitter;

	// Fire status
	private bool	isFireActive;

	// Constructor
	public ArmFireburstAction()
	{
	}

	// Awake
	public override void Awake()
	{
		// Get components
		itsTransform		= transform;
		// This may be null; the sequence plays sound only when it is present.
		itsAudioSource		= audio;

		// Initialize current emitter index
		itsCurrentEmitter	= 0;

		// Initialize status
		isFireActive		= false;
	}

	// Start
	public override void Start()
	{
		// Prototype emitter
		Transform	theProtoEmitter	= null;

		// Each position/rotation of emitter
		Vector3		theEmitPoint;
		Quaternion	theEmitRotation;

		// Runtime level
		int	theLevel;

		// Allocate fire emitter list
		itsEmitter		= new GameObject[4];

		// Find prototype emitter
		theProtoEmitter		= itsTransform.Find("FireEmitter");

		// Assign prototype
		itsEmitter[0]		= theProtoEmitter.gameObject;
		// The clones take the prototype's world pose, so all four emitters start at the same
		// point.
		theEmitPoint		= theProtoEmitter.position;
		theEmitRotation		= theProtoEmitter.rotation;

		// Add extra emitter
		itsEmitter[1]		= (GameObject)Instantiate(itsEmitter[0], theEmitPoint, theEmitRotation);
		// Reparenting makes the clones move with the armament like the prototype does.
		itsEmitter[1].transform.parent	= itsTransform;
		
		itsEmitter[2]		= (GameObject)Instantiate(itsEmitter[0], theEmitPoint, theEmitRotation);
		itsEmitter[2].transform.parent	= itsTransform;

		itsEmitter[3]		= (GameObject)Instantiate(itsEmitter[0], theEmitPoint, theEmitRotation);
		itsEmitter[3].transform.parent	= itsTransform;

		// Get fire force level
		theLevel		= GetRuntimeLevel();

		// Set power of fire damage
		itsEmitter[0].GetComponent<FireburstDamage>().SetPowerRate(theLevel);
		// Every clone needs the same level as the prototype, or damage would vary by emitter.
		itsEmitter[1].GetComponent<FireburstDamage>().SetPowerRate(theLevel);
		itsEmitter[2].GetComponent<FireburstDamage>().SetPowerRate(theLevel);
		itsEmitter[3].GetComponent<FireburstDamage>().SetPowerRate(theLevel);

		// Allocate emitter motor list
		itsEmitterMotor		= new ParticleEmitterMotor[4];

		// Get particle emitter motor
		itsEmitterMotor[0]	= itsEmitter[0].GetComponent<ParticleEmitterMotor>();
		// Motors are cached in the same order as the emitters, so the same index selects both.
		itsEmitterMotor[1]	= itsEmitter[1].GetComponent<ParticleEmitterMotor>();
		itsEmitterMotor[2]	= itsEmitter[2].GetComponent<ParticleEmitterMotor>();
		itsEmitterMotor[3]	= itsEmitter[3].GetComponent<ParticleEmitterMotor>();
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

		// Let the emitter motor to emit fire
		itsEmitterMotor[itsCurrentEmitter].StartCoroutine(itsEmitterMotor[itsCurrentEmitter].ParticleFire(0));

		// Switch to next emitter
		itsCurrentEmitter	= itsCurrentEmitter >= 3 ? 0 : itsCurrentEmitter + 1;

		// Wait before next fire
		yield return new WaitForSeconds(0.39f);

		// Fire status
		isFireActive	= false;
	}

	// Get armament status
	public override bool GetStatus(	)
	{
		// This is true for 0.39 s after each shot, which sets the fire rate.
		return isFireActive;
	}

	// Get unique id of this armament
	public override int GetArmamentId()
	{
		return 67;
	}

	// Get display name
	public override string GetDisplayName()
	{
		return "Fireburst";
	}

	// Get state Range of this mode.
	public override Vector4 GetActionRange()
	{
		return new Vector4(50, 0, 1.4f, 0.4f);
	}

	// Get new mode level
	public override int WreckToLevel(int theWreckCount)
	{
		int	theLevel;

		// The thresholds are 5, 15, 50, 150 and 500 wrecks, giving levels 0 to 5.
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
