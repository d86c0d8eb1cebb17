/*
 * Emits burning particles around this object while active, at a steady 25 per second whatever the
 * frame rate, and launches them so they carry the object's own smoothed velocity. TriggerOn
 * toggles firing and TriggerOut only stops it. Start passes the runtime level to the emitter's
 * damage component.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Flowerstorm.
/// </summary>
[Serializable()]
public class ArmFlowerstormAction : ArmamentAction {
	private Transform itsTransform;
	private ParticleEmitter itsEmitter;
	private bool isFireActive;
	private Vector3 itsLastPosition;
	private Vector3 itsLastSpeed;
	private float itsParticleTime;

	public override void  Awake () {
		itsTransform = transform;
		isFireActive = false;
		itsLastPosition = itsTransform.position;
		itsLastSpeed = Vector3.zero;
	}

	public override void  Start () {
		itsEmitter = itsTransform.Find("FireEmitter").particleEmitter;
		itsEmitter.GetComponent<RadiusDamage>().SetPowerRate(GetRuntimeLevel());
	}

	public override void  Update () {
		float theCurrentTime;
		Vector3 theSpeed;
		Vector3 theLocalDirection;
		Vector3 theEmitPosition;
		Vector3 theEmitVelocity;

		// Averages this frame's measured velocity with last frame's to smooth jitter; a paused
		// frame (zero deltaTime) keeps last frame's.
		theSpeed = (0 < Time.deltaTime) ? ((itsTransform.position - itsLastPosition) / Time.deltaTime + itsLastSpeed) * 0.5F : itsLastSpeed;
		if (isFireActive) {
			theCurrentTime = Time.time;
			// Catches up on every 0.04 s slot since the last emission, so a 0.1 s frame emits two
			// or three particles and the rate does not drift with the frame rate.
			while (itsParticleTime <= theCurrentTime) {
				// A random unit direction in the local XY plane; particles start one local unit
				// out along it and leave at 16 to 32 along it plus the carrier's velocity.
				theLocalDirection = Random.insideUnitCircle.normalized;
				theEmitPosition = itsTransform.TransformPoint(theLocalDirection) - theSpeed * 0.018F;
				theEmitVelocity = itsTransform.TransformDirection(theLocalDirection * Random.Range(16F, 32F)) + theSpeed;
				itsEmitter.Emit(theEmitPosition, theEmitVelocity, 1, Random.Range(3, 5), Color.white, 0, Random.Range(-140, 140));
				itsParticleTime += 0.04F;
			}
		}
		itsLastSpeed = theSpeed;
		itsLastPosition = itsTransform.position;
	}

	public override void TriggerOn () {
		if (isFireActive) {
			isFireActive = false;
		} else {
			isFireActive = true;
			// Restarting the clock at now keeps slots from piling up while idle and bursting out
			// on the next activation.
			itsParticleTime = Time.time;
		}
	}

	public override void  TriggerOut () {
		if (isFireActive) {
			isFireActive = false;
		}
	}

	public override bool  GetStatus () {
		return isFireActive;
	}

	public override int  GetArmamentId () {
		return 3;
	}

	public override string  GetDisplayName () {
		return "Flowerstorm";
	}

	public override bool  GetOffsetMode () {
		return false;
	}

	public override Vector4  GetActionRange () {
		return new Vector4(160, 180, 0, -1);
	}

	public override int  WreckToLevel (int theWreckCount) {
		return (theWreckCount < 3 ? 0 : 1);
	}

	public override void  Main () {}
}
