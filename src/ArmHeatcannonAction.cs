/*
 * Fires a one-shot heat blast made of several parts: a spread of emitters whose count grows with
 * the runtime level, a 65-particle arc from one emitter, two secondary emitters and an effect
 * burst. It then holds off refiring for 1.45 s. Start builds the spread by cloning FireEmitterA
 * and rotating each clone. The arc directions come from a static table that the first instance's
 * Awake fills once. TriggerOn starts the firing coroutine only when no shot is in progress.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Heatcannon.
/// </summary>
[Serializable()]
public class ArmHeatcannonAction : ArmamentAction {
	/// <summary>
	/// Sixty-five unit vectors in the XY plane, one degree apart from -32 to +32 degrees off the up
	/// axis, shared by all instances.
	/// </summary>
	private static Vector3[] itsVelocityTableB;
	private Transform itsTransform;
	private AudioSource itsAudioSource;
	private ParticleEmitter[] itsEmitterA;
	private ParticleEmitter itsEmitterB;
	private ParticleEmitter itsEmitterE;
	private ParticleEmitterMotor[] itsEmitterMotorA;
	private ParticleEmitterMotor itsEmitterMotorB;
	private ParticleEmitterMotor itsEmitterMotorC;
	private ParticleEmitterMotor itsEmitterMotorD;
	private int itsFireLevel;
	private int itsFireCount;
	private Vector3 itsEmitOffset;
	private Vector3 itsVelocityA;
	private bool isFireActive;

	public override void  Awake () {
		float theRadian;
		int i;

		if (itsVelocityTableB == null) {
			itsVelocityTableB = new Vector3[65];
			for (i = 0; i < 65; i++) {
				theRadian = (i - 32) * Mathf.Deg2Rad;
				itsVelocityTableB[i] = new Vector3(Mathf.Sin(theRadian), Mathf.Cos(theRadian), 0);
			}
		}
		itsTransform = transform;
		itsAudioSource = audio;
		itsEmitOffset = new Vector3(0, -0.5F, 0);
		itsVelocityA = new Vector3(0, 40, 0);
		isFireActive = false;
	}

	public override void Start () {
		Transform theEmitterTransform = null;
		Transform theEmitter;
		Vector3 thePosition;
		Quaternion theRotation;
		float theAngleStep;
		int i;

		itsFireLevel = GetRuntimeLevel();
		// Level 0 gives 3 emitters 30 degrees apart, rotated -30, 0 and 30; level 1 gives 7
		// emitters 10 degrees apart. The spread always spans 60 degrees.
		itsFireCount = 3 + itsFireLevel * 4;
		theAngleStep = 60.0F / (itsFireCount - 1);
		theEmitterTransform = itsTransform.Find("FireEmitterA");
		thePosition = theEmitterTransform.position;
		theRotation = theEmitterTransform.rotation;
		itsEmitterA = new ParticleEmitter[itsFireCount];
		itsEmitterA[0] = theEmitterTransform.particleEmitter;
		for (i = 1; i < itsFireCount; i++) {
			itsEmitterA[i] = ((GameObject)Instantiate(theEmitterTransform.gameObject, thePosition, theRotation)).particleEmitter;
			itsEmitterA[i].transform.parent = itsTransform;
		}
		itsEmitterMotorA = new ParticleEmitterMotor[itsFireCount];
		for (i = 0; i < itsFireCount; i++) {
			itsEmitterMotorA[i] = itsEmitterA[i].GetComponent<ParticleEmitterMotor>();
			itsEmitterMotorA[i].SetRotation(i * theAngleStep - 30);
			itsEmitterA[i].GetComponent<HeatcannonDamage>().SetPowerRate(itsFireLevel);
			itsEmitterA[i].transform.Find("HitEmitter").GetComponent<RadiusDamage>().SetPowerRate(itsFireLevel);
		}
		itsEmitterB = itsTransform.Find("FireEmitterB").particleEmitter;
		itsEmitterMotorB = itsEmitterB.GetComponent<ParticleEmitterMotor>();
		theEmitter = itsTransform.Find("FireEmitterC");
		theEmitter.Translate(itsEmitOffset);
		// Scales this emitter's output by the level, so level 2 doubles the configured emission
		// and level 0 emits nothing.
		theEmitter.particleEmitter.maxEmission *= itsFireLevel;
		theEmitter.particleEmitter.minEmission *= itsFireLevel;
		itsEmitterMotorC = theEmitter.GetComponent<ParticleEmitterMotor>();
		theEmitter = itsTransform.Find("FireEmitterD");
		theEmitter.Translate(itsEmitOffset);
		itsEmitterMotorD = theEmitter.GetComponent<ParticleEmitterMotor>();
		itsEmitterE = itsTransform.Find("EffectEmitter").particleEmitter;
	}

	public override void TriggerOn () {
		if (!isFireActive) {
			StartCoroutine(FireSequence());
		}
	}

	private System.Collections.IEnumerator FireSequence () {
		int theIndex;

		// Set inside the coroutine, so it stays true for the whole 1.45 s and TriggerOn ignores
		// presses until then.
		isFireActive = true;
		if (itsAudioSource) {
			itsAudioSource.Play();
		}
		for (theIndex = 0; theIndex < itsFireCount; theIndex++) {
			itsEmitterMotorA[theIndex].StartCoroutine(itsEmitterMotorA[theIndex].ParticleStart());
			itsEmitterA[theIndex].Emit(itsEmitOffset, itsVelocityA, 1.5F, 1.125F, Color.white);
		}
		itsEmitterMotorB.StartCoroutine(itsEmitterMotorB.ParticleStart());
		foreach (Vector3 theVelocity in itsVelocityTableB) {
			// Each table direction gets a random integer speed from 24 to 35, since the int
			// overload excludes the upper bound.
			itsEmitterB.Emit(itsEmitOffset, theVelocity * Random.Range(24, 36), 0.32F, 0.5F, Color.white);
		}
		itsEmitterMotorC.StartCoroutine(itsEmitterMotorC.ParticleFire(0));
		itsEmitterMotorD.StartCoroutine(itsEmitterMotorD.ParticleFire(0));
		itsEmitterE.Emit();
		yield return new WaitForSeconds(1.45F);
		isFireActive = false;
	}

	public override bool GetStatus () {
		return isFireActive;
	}

	public override int  GetArmamentId () {
		return 12;
	}

	public override string  GetDisplayName () {
		return "Heatcannon";
	}

	public override Vector4  GetActionRange () {
		return new Vector4(45, 30, 1, 1.5F);
	}

	public override int  WreckToLevel (int theWreckCount) {
		// 3 wrecks give level 1, 10 give level 2, and 30 or more give level 3.
		if (theWreckCount <  10) { return (theWreckCount < 3 ? 0 : 1); }
		return (theWreckCount < 30 ? 2 : 3);
	}

	public override void  Main () {}
}
