/*
 * Fires a rapid volley by cycling through eight copies of one particle emitter. Start clones the
 * child emitter seven times and caches each copy's motor. TriggerOn starts the FireSequence
 * coroutine, and TriggerOff stops it by clearing isFireActive.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class ArmKickerAction : ArmamentAction
{
	Transform itsTransform;
	AudioSource itsAudioSource;
	ParticleEmitterMotor[] itsEmitterMotor;
	int itsCurrentEmitter;
	bool isFireActive;
	/// <summary>
	/// True while a FireSequence loop is running; it keeps a second loop from starting.
	/// </summary>
	bool isFireBusy;

	public override void Awake()
	{
		itsTransform = transform;
		itsAudioSource = audio;
		itsCurrentEmitter = 0;
		isFireActive = false;
		isFireBusy = false;
	}

	public override void Start()
	{
		Transform theEmitter;
		GameObject theEmitterSource;
		Transform[] theEmitters;
		Vector3 theEmitPosition;
		Quaternion theEmitRotation;
		int theEmitterId;
		theEmitter = this.itsTransform.Find("FireEmitter");
		theEmitterSource = theEmitter.gameObject;
		theEmitPosition = theEmitter.position;
		theEmitRotation = theEmitter.rotation;
		theEmitters = new Transform[8];
		theEmitters[0] = theEmitter;
		theEmitterId = 1;
		for (; theEmitterId < 8; theEmitterId++)
		{
			// Each copy is placed at the world pose of the source and then made a child of this
			// object, so all eight move with it.
			theEmitters[theEmitterId] = ((GameObject)Instantiate(theEmitterSource, theEmitPosition, theEmitRotation)).transform;
			theEmitters[theEmitterId].parent = this.itsTransform;
		}
		itsEmitterMotor = new ParticleEmitterMotor[8];
		theEmitterId = 0;
		for (; theEmitterId < 8; theEmitterId++)
			itsEmitterMotor[theEmitterId] = theEmitters[theEmitterId].GetComponent<ParticleEmitterMotor>();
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
		if (isFireActive)
		{
			isFireActive = false;
		}
	}

	System.Collections.IEnumerator FireSequence()
	{
		// If the trigger is turned off and on again within one 0.25 s wait, the running loop keeps
		// going and this new coroutine exits.
		if (isFireBusy)
			yield break;
		isFireBusy = true;
		while (isFireActive)
		{
			itsAudioSource.Play();
			// Each motor fires in turn, four shots per second, so one emitter refires every 2 s.
			itsEmitterMotor[itsCurrentEmitter].StartCoroutine_Auto(itsEmitterMotor[itsCurrentEmitter].ParticleFire(0));
			// The index wraps from 7 to 0.
			itsCurrentEmitter = (itsCurrentEmitter < 7) ? (itsCurrentEmitter + 1) : 0;
			yield return new WaitForSeconds(0.25f);
		}
		isFireBusy = false;
	}

	public override bool GetStatus()
	{
		return (isFireActive);
	}

	public override int GetArmamentId()
	{
		return (98);
	}

	public override string GetDisplayName()
	{
		return ("Kicker");
	}

	public override Vector4 GetActionRange()
	{
		return (new Vector4(48, 0, 1.9f, 0));
	}

	public override int WreckToLevel(int theWreckCount)
	{
		int theLevel;
		// Two levels: under 5 wrecks gives 0, otherwise 1.
		if (theWreckCount < 5)
			theLevel = 0;
		else
			theLevel = 1;
		return (theLevel);
	}

	public override void Main()
	{
	}
}
