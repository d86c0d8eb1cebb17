using UnityEngine;
using System;

[Serializable]
public class ArmFirewingAction : ArmamentAction  {

	// Transform
	private Transform	itsTransform;

	// Fire emitter
	private ParticleEmitter	itsEmitter;

	// Fire audio
	private ConcurrentAudio	itsFireAudio;

	// Fire status
	private bool	isFireActive;

	// Particle time
	private float	itsParticleTime;

	// Constructor
	public ArmFirewingAction()
	{
	}

	// Awake
	public override void Awake()
	{
		// Get components
		itsTransform	= transform;

		// Initialize status
		isFireActive	= false;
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

		// If this armament is equiped for a player
		if (itsTransform.root.tag == "Player")
		{
			// Remove spatial information
			itsTransform.Find("FireAudio").Find("FireAudio1").audio.panLevel = 0;
			// Both audio children are set to pan level 0, so the player's own firing sound does
			// not pan with position.
			itsTransform.Find("FireAudio").Find("FireAudio2").audio.panLevel = 0;
		}
	}

	// Update frame
	public override void Update()
	{
		// Emit time
		float	theTime;

		// Sine wave
		float	theWave;

		// Particle position
		float	thePositionX;
		float	thePositionY;

		// Particle velocity
		float	theVelocityY;

		// Particle duration
		float	theDuration;

		// If we should emit particle
		if (isFireActive)
		{
			// Get current time
			theTime			= Time.time;

			// Repeat until we reach current time
			while (itsParticleTime <= theTime)
			{
				// Compute sine wave
				theWave		= Mathf.Sin(theTime * 38);

				// Compute parameter for particle
				thePositionX	= (theTime - itsParticleTime) * 100;
				// The wave uses the current frame time, so all catch-up particles in one frame
				// share the same height and drift.
				thePositionY	= theWave - 2;
				// The wave ranges from -1 to 1, so the vertical velocity ranges from -10 to 0,
				// always downward or level.
				theVelocityY	= (theWave - 1) * 5;
				// The life is 0.3 to 0.4 s, shifted by up to ±0.05 s with the wave.
				theDuration	= UnityEngine.Random.Range(0.3f, 0.4f) + theWave * 0.05f;

				// Firewing fork left/right simultaneously
				itsEmitter.Emit(new Vector3(+thePositionX, thePositionY, 0),
						new Vector3(+100, theVelocityY, 0), 1.5f, theDuration, Color.white);
				// This mirrors the first emit, with x position and x velocity negated, so the two
				// wings stay symmetric.
				itsEmitter.Emit(new Vector3(-thePositionX, thePositionY, 0),
						new Vector3(-100, theVelocityY, 0), 1.5f, theDuration, Color.white);

				// Pass next period
				itsParticleTime		+= 0.02f;
			}
		}
	}

	// Fire on
	public override void TriggerOn()
	{
		// Resetting the particle time on trigger avoids emitting a backlog of steps from the idle
		// period.
		if (!isFireActive)
		{
			// Initialize status
			isFireActive	= true;

			// Start fire audio
			itsFireAudio.PlayAudio(0.1f);

			// Initialize particle time
			itsParticleTime		= Time.time;
		}
	}

	// Fire off
	public override void TriggerOff()
	{
		if (isFireActive)
		{
			// Initialize status
			isFireActive	= false;

			// Stop fire audio
			itsFireAudio.StopAudio(0.3f);
		}
	}

	// Get armament status
	public override bool GetStatus(	)
	{
		// This is true from press until release.
		return isFireActive;
	}

	// Get unique id of this armament
	public override int GetArmamentId()
	{
		return 81;
	}

	// Get display name
	public override string GetDisplayName()
	{
		return "Firewing";
	}

	// Get state Range of this mode.
	public override Vector4 GetActionRange()
	{
		return new Vector4(40, 180, 0.4f, 0);
	}

	// Get new mode level
	public override int WreckToLevel(int theWreckCount)
	{
		int	theLevel;

		// Fewer than 5 wrecks gives level 0, 5 to 14 gives 1, 15 to 49 gives 2, and 50 or more
		// gives 3.
		if (theWreckCount < 15)
			if (theWreckCount < 5)		theLevel = 0;
			else				theLevel = 1;
		else if (theWreckCount < 50)		theLevel = 2;
		else					theLevel = 3;

		return theLevel;
	}

	// Main function
	public override void Main()
	{
	}
}
