using UnityEngine;
using System;

[Serializable]
public class ArmFirepelletAction : ArmamentAction  {

	// Transform
	private Transform	itsTransform;

	// Fire emitter
	private ParticleEmitter	itsEmitter;

	// Fire audio
	private ConcurrentAudio	itsFireAudio;

	// Fire status
	private bool	isFireActive;

	// Last position
	private Vector3	itsLastPosition;

	// Last speed
	private Vector3	itsLastSpeed;

	// Particle time
	private float	itsParticleTime;

	// Particle count
	private int	itsParticleCount;

	// Particle side
	private int	itsParticleSide;

	// Constructor
	public ArmFirepelletAction()
	{
	}

	// Awake
	public override void Awake()
	{
		// Get components
		itsTransform	= transform;

		// Initialize status
		isFireActive	= false;

		// Last position
		itsLastPosition	= itsTransform.position;

		// Last speed
		itsLastSpeed	= Vector3.zero;

		// Initialize particle side
		itsParticleSide	= 1;
	}

	// Start
	public override void Start()
	{
		// Get emitter for instantiate particles
		itsEmitter	= itsTransform.Find("FireEmitter" + (gameObject.layer != 11 ? "E" : "P")).particleEmitter;

		// Configure composite damage
		itsEmitter.GetComponent<CompositeDamage>().SetPowerRate(GetRuntimeLevel());

		// Find fire audio script
		itsFireAudio	= itsTransform.Find("FireAudio").GetComponent<ConcurrentAudio>();
	}

	// Update frame
	public override void Update()
	{
		// Emit time
		float	theTime;

		// Current speed
		Vector3	theSpeed;

		// Particle angle
		float	theAngle;

		// Particle position
		Vector3	thePosition;

		// Particle velocity
		Vector3	theVelocity;

		// Compute current speed
		theSpeed	= (0 < Time.deltaTime) ? ((itsTransform.position - itsLastPosition) / Time.deltaTime + itsLastSpeed) * 0.5f : itsLastSpeed;

		// If we should emit particle
		if (isFireActive)
		{
			// Get current time
			theTime			= Time.time;

			// Repeat until we reach current time
			while (itsParticleTime <= theTime)
			{
				// Compute particle angle
				theAngle	= Mathf.Asin(UnityEngine.Random.Range(0f, 0.995f)) / 11.0f * itsParticleSide;

				// Compute particle position
				thePosition	= itsTransform.TransformPoint(
							new Vector3(0, (theTime - itsParticleTime) * 40.0f - 0.7f, 0)) - theSpeed * 0.018f;
				// The main jet flies at 40 along local up, tilted by at most asin(0.995)/11, about
				// 0.134 rad, and alternates sides each step. The carrier's speed is added so the
				// flame moves with the carrier.
				theVelocity	= itsTransform.TransformDirection(
							new Vector3(Mathf.Sin(theAngle), Mathf.Cos(theAngle), 0) * 40.0f) + theSpeed;

				// Particle to emit
				itsEmitter.Emit(thePosition, theVelocity, UnityEngine.Random.Range(1.0f, 1.5f), UnityEngine.Random.Range(0.8f, 1.0f), Color.white);

				// Compute particle positin
				if (itsParticleCount < 10)
				{
					// Compute particle angle
					theAngle	= Mathf.Asin(UnityEngine.Random.Range(0.25f, 0.995f)) / 1.5f * itsParticleSide;

					// For the first 10 steps after triggering, an extra side spark is emitted. Its
					// angle is up to asin(0.995)/1.5, about 0.98 rad, and its speed is 15 to 25.
					thePosition	= itsTransform.TransformPoint(new Vector3(0, 0.3f, 0)) - theSpeed * 0.018f;
					// The position is pulled back by speed × 0.018, matching the main particle, so
					// sparks spawn relative to where the carrier is.
					theVelocity	= itsTransform.TransformDirection(
								new Vector3(Mathf.Sin(theAngle), Mathf.Cos(theAngle), 0) *
								UnityEngine.Random.Range(15, 25)) + theSpeed;

					// Particle to emit
					itsEmitter.Emit(thePosition, theVelocity, UnityEngine.Random.Range(0.8f, 1.2f), UnityEngine.Random.Range(0.1f, 0.3f), Color.white);
				}

				// Pass next period
				itsParticleTime		+= 0.0125f;
				// The counter only limits the opening sparks. At 0.0125 s per step, 80 particles
				// per second are caught up to Time.time each frame, regardless of frame rate.
				++ itsParticleCount;

				// Flip side
				itsParticleSide		*= -1;
			}
		}

		// Save speed
		itsLastSpeed	= theSpeed;

		// Save position
		itsLastPosition	= itsTransform.position;
	}

	// Fire on
	public override void TriggerOn()
	{
		// Resetting the particle time on each new trigger prevents a backlog of steps from the
		// idle period being emitted in a single frame.
		if (!isFireActive)
		{
			// Initialize status
			isFireActive	= true;

			// Start fire audio
			itsFireAudio.PlayAudio(0.3f);

			// Initialize particle time
			itsParticleTime		= Time.time;

			// Initialize particle counter
			itsParticleCount	= 0;
		}
	}

	// Fire off
	public override void TriggerOff()
	{
		// Only a live stream stops audio, so repeated releases do not restart the fade.
		if (isFireActive)
		{
			// Initialize status
			isFireActive	= false;

			// Stop fire audio
			itsFireAudio.StopAudio(0.5f);
		}
	}

	// Get armament status
	public override bool GetStatus(	)
	{
		// This is true from press until release; the weapon has no cooldown.
		return isFireActive;
	}

	// Get unique id of this armament
	public override int GetArmamentId()
	{
		return 30;
	}

	// Get display name
	public override string GetDisplayName()
	{
		return "Firepellet";
	}

	// Get state Range of this mode.
	public override Vector4 GetActionRange()
	{
		return new Vector4(40, 7.5f, 1, 0);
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
