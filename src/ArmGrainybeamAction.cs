/*
 * Fires a repeating beam of particles while the trigger is held: a coroutine steps through nine
 * copies of one emitter, firing the next one every 0.1 s with a sound. Start clones the scene's
 * FireEmitter eight times and gives each copy's damage component the runtime level. TriggerOn
 * starts the loop and TriggerOff ends it after the current wait. isFireBusy keeps a second loop
 * from starting while one is still running.
 */
using System;
using UnityEngine;

/// <summary>
/// Grainybeam.
/// </summary>
[Serializable()]
public class ArmGrainybeamAction : ArmamentAction {
	private Transform itsTransform;
	private AudioSource itsAudioSource;
	private ParticleEmitter[] itsEmitter;
	private ParticleEmitterMotor[] itsEmitterMotor;
	private int itsCurrentEmitter;
	private bool isFireActive;
	private bool isFireBusy;
	private Vector3 itsEmitPosition;
	private Vector3 itsEmitVelocity;

	public override void  Awake () {
		itsTransform = transform;
		itsAudioSource = audio;
		itsCurrentEmitter = 0;
		isFireActive = false;
		itsEmitPosition = Vector3.up * ( - 0.5F);
		itsEmitVelocity = Vector3.up * 50;
	}

	public override void  Start () {
		Transform[] theEmitterTransform = null;
		Vector3 thePosition;
		Quaternion theRotation;
		int theLevel;
		int i;

		theEmitterTransform = new Transform[9];
		itsEmitter = new ParticleEmitter[9];
		itsEmitterMotor = new ParticleEmitterMotor[9];
		theEmitterTransform[0] = itsTransform.Find("FireEmitter");
		thePosition = theEmitterTransform[0].position;
		theRotation = theEmitterTransform[0].rotation;
		for (i = 1; i < 9; i++) {
			theEmitterTransform[i] = ((GameObject)Instantiate(theEmitterTransform[0].gameObject, thePosition, theRotation)).transform;
			theEmitterTransform[i].parent = itsTransform;
		}
		theLevel = GetRuntimeLevel();
		for (i = 0; i < 9; i++) {
			theEmitterTransform[i].gameObject.name = "FireEmitter" + i;
			theEmitterTransform[i].GetComponent<GrainybeamDamage>().SetPowerRate(theLevel);
			itsEmitter[i] = theEmitterTransform[i].particleEmitter;
			itsEmitterMotor[i] = theEmitterTransform[i].GetComponent<ParticleEmitterMotor>();
		}
	}

	public override void TriggerOn () {
		if (!isFireActive) {
			isFireActive = true;
			StartCoroutine(FireSequence());
		}
	}

	public override void  TriggerOff () {
		if (isFireActive) {
			isFireActive = false;
		}
	}

	private System.Collections.IEnumerator FireSequence () {
		// If the trigger is released and pressed again within the 0.1 s wait, the old loop is
		// still running and continues, so this new one exits at once instead of doubling the fire
		// rate.
		if (!isFireBusy) {
			isFireBusy = true;
			while (isFireActive) {
				itsAudioSource.Play();
				itsEmitterMotor[itsCurrentEmitter].StartCoroutine(itsEmitterMotor[itsCurrentEmitter].ParticleStart());
				itsEmitter[itsCurrentEmitter].Emit(itsEmitPosition, itsEmitVelocity, 0.7F, 0.71F, Color.white);
				// Round robin over indices 0 to 8, so each emitter is reused every 0.9 s, which is
				// longer than its 0.71 s particle lifetime.
				itsCurrentEmitter = (itsCurrentEmitter < 8 ? itsCurrentEmitter + 1 : 0);
				yield return new WaitForSeconds(0.1F);
			}
			isFireBusy = false;
		}
	}

	public override bool  GetStatus () {
		return isFireActive;
	}

	public override int  GetArmamentId () {
		return 80;
	}

	public override string  GetDisplayName () {
		return "Grainybeam";
	}

	public override Vector4  GetActionRange() {
		return new Vector4(35, 0, 0, 0);
	}

	public override int  WreckToLevel (int theWreckCount) {
		// Thresholds on the wreck count: 20 wrecks gives level 2, and 500 or more gives 5.
		if (theWreckCount <  5) { return 0; }
		if (theWreckCount < 15) { return 1; }
		if (theWreckCount < 50) { return 2; }
		if (theWreckCount < 150) { return 3; }
		if (theWreckCount < 500) { return 4; }
		return 5;
	}

	public override void  Main () {}
}
