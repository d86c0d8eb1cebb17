/*
 * Runs a flame emitter that works only while the trigger is on and, when the parent has a
 * rigidbody, only while the parent moves forward. Update works out the wanted state each frame and
 * switches audio and particles only when it changes. TriggerOn toggles the flag that Update reads,
 * and TriggerOut clears it.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ArmItchycomaAction : ArmamentAction
{
	Transform itsTransform;
	AudioSource itsAudioSource;
	Rigidbody itsRigidbody;
	ParticleEmitter itsEmitter;
	bool isFireActive;
	/// <summary>
	/// Mirrors whether audio and emission are on, so Play and Stop are called only on a change.
	/// </summary>
	bool isEmitterActive;

	public override void Awake()
	{
		itsTransform = transform;
		itsAudioSource = audio;
		isFireActive = false;
		isEmitterActive = false;
	}

	public override void Start()
	{
		this.itsRigidbody = this.itsTransform.parent.rigidbody;
		this.itsEmitter = this.itsTransform.Find("FireEmitter").particleEmitter;
		// Places the emitter at minus 1.5 times this object's local height, on the opposite side
		// of the parent.
		float theEmitterY = this.itsTransform.localPosition.y * -1.5f;
		Vector3 theEmitterPosition = this.itsEmitter.transform.localPosition;
		theEmitterPosition.y = theEmitterY;
		this.itsEmitter.transform.localPosition = theEmitterPosition;
		this.itsEmitter.GetComponent<RadiusDamage>().SetPowerRate(this.GetRuntimeLevel());
	}

	public override void Update()
	{
		bool theStatus;
		Vector3 theVelocity;
		if (isFireActive)
			if (itsRigidbody)
			{
				theVelocity = itsRigidbody.velocity;
				// Needs a speed above 1 and a velocity within 105 degrees of this object's up
				// axis; for example, speed 3 at 110 degrees turns the flame off.
				bool isMovingForward = 1 < theVelocity.magnitude;
				if (isMovingForward)
				{
					isMovingForward = Vector3.Angle(theVelocity, itsTransform.up) < 105;
				}
				theStatus = isMovingForward;
			}
			else
				theStatus = true;
		else
			theStatus = false;
		if (!theStatus.Equals(isEmitterActive))
			if (theStatus)
			{
				isEmitterActive = true;
				itsAudioSource.Play();
				itsEmitter.emit = true;
			}
			else
			{
				isEmitterActive = false;
				itsAudioSource.Stop();
				itsEmitter.emit = false;
			}
	}

	public override void TriggerOn()
	{
		isFireActive = !isFireActive;
	}

	public override void TriggerOut()
	{
		if (isFireActive)
			isFireActive = false;
	}

	public override bool GetStatus()
	{
		return (isFireActive);
	}

	public override int GetArmamentId()
	{
		return (29);
	}

	public override string GetDisplayName()
	{
		return ("Itchycoma");
	}

	public override Vector4 GetActionRange()
	{
		return (new Vector4(30, 180, 1, -1));
	}

	public override int WreckToLevel(int theWreckCount)
	{
		int theLevel;
		// Same wreck-count thresholds as the other armaments: 0 under 5 up to 5 at 500 or more.
		if (theWreckCount < 50)
			if (theWreckCount < 5)
				theLevel = 0;
			else
			if (theWreckCount < 15)
			theLevel = 1;
		else
			theLevel = 2;
		else
			if (theWreckCount < 150)
			theLevel = 3;
		else
			if (theWreckCount < 500)
			theLevel = 4;
		else
			theLevel = 5;
		return (theLevel);
	}

	public override void Main()
	{
	}
}
