/*
 * Fires a one-shot fan of five particle needles per trigger press, then ignores presses for 0.49
 * s. Start takes the FireEmitter child as emitter 0 and clones it four times, turning each clone's
 * motor to a fixed angle. FireSequence then starts every motor and emits one particle from each
 * emitter. The angle table is static and is filled by the first instance to wake.
 */
using UnityEngine;
using System.Collections;

public class ArmNeedlefanAction : ArmamentAction
{
	/// <summary>
	/// These are angles by emitter index: 0, 15, -15, 30 and -30. Index 0 is never passed to
	/// SetRotation, so the template keeps its own rotation.
	/// </summary>
	private static float[] itsEmitterAngle = null;

	private Transform itsTransform;
	private AudioSource itsAudioSource;
	private ParticleEmitter[] itsEmitter;
	private ParticleEmitterMotor[] itsEmitterMotor;
	private Vector3	itsEmitPosition;
	private Vector3 itsEmitVelocity;
	private bool isFireActive;

	public override void Awake()
	{
		if(itsEmitterAngle == null){
			itsEmitterAngle = new float[5];
			itsEmitterAngle[0] = 0f;	itsEmitterAngle[1] = 15f;	itsEmitterAngle[2] = -15f;	itsEmitterAngle[3] = 30f;	itsEmitterAngle[4] = -30f;
		}
		itsTransform = transform;
		itsAudioSource = audio;
		itsEmitPosition = Vector3.up * -1.5f;
		itsEmitVelocity = Vector3.up * 100f;
		isFireActive = false;
	}

	public override void Start()
	{
		itsEmitter = new ParticleEmitter[5];
		itsEmitterMotor = new ParticleEmitterMotor[5];
		Transform itsEmitterTransform = itsTransform.Find("FireEmitter");
		GameObject itsEmitterTemplate = itsEmitterTransform.gameObject;
		itsEmitter[0] = itsEmitterTransform.particleEmitter;
		itsEmitterMotor[0] = itsEmitter[0].GetComponent<ParticleEmitterMotor>();
		Vector3 itsTemplatePosition = itsEmitterTransform.position;
		Quaternion itsTemplateRotation = itsEmitterTransform.rotation;
		ParticleEmitter itsEmitterFirst = itsEmitter[0];
		int itsHeadLevel = GetRuntimeLevel();
		// Emission counts are set only for levels above 1, and on the template before cloning, so
		// the four clones carry the same values. For example, level 3 gives min and max emission
		// of 3.
		if(1 < itsHeadLevel){
			itsEmitterFirst.maxEmission = itsHeadLevel;
			itsEmitterFirst.minEmission = itsHeadLevel;
		}
		for(int i=1;i<5;i++){
			itsEmitter[i] = ((GameObject)Instantiate(itsEmitterTemplate, itsTemplatePosition, itsTemplateRotation)).particleEmitter;
			// Parenting the clones keeps them moving with this object.
			itsEmitter[i].transform.parent = itsTransform;
			itsEmitterMotor[i] = itsEmitter[i].GetComponent<ParticleEmitterMotor>();
			itsEmitterMotor[i].SetRotation(itsEmitterAngle[i]);
		}
	}

	public override void TriggerOn()
	{
		if(isFireActive == false){ StartCoroutine(FireSequence()); }
	}
	private IEnumerator FireSequence()
	{
		int theIndex;
		isFireActive = true;
		if(itsAudioSource){ itsAudioSource.Play(); }
		for(theIndex=0;theIndex<5;theIndex++){
			// Each motor runs its ParticleStart coroutine on its own component.
			itsEmitterMotor[theIndex].StartCoroutine(itsEmitterMotor[theIndex].ParticleStart());
			// Each emitter releases one particle with upward velocity 100, size 0.70 and energy
			// 0.27.
			itsEmitter[theIndex].Emit(itsEmitPosition, itsEmitVelocity, 0.70f, 0.27f, Color.white);
		}
		// This is the lockout window; TriggerOn is ignored until it ends.
		yield return new WaitForSeconds(0.49f);
		isFireActive = false;
	}

	public override bool GetStatus() { return isFireActive; }
	public override int GetArmamentId() { return 73; }
	public override string GetDisplayName() { return "Needlefan"; }

	public override Vector4 GetActionRange() { return new Vector4(25, 30, 0.25f, 0.5f); }	//X:MinRange, Y:AngularReach, Z:shot-cycle, W:LockOn-time
	/// <summary>
	/// Counts below 3 give 0, 3 to 9 give 1, and 10 or more give 2.
	/// </summary>
	public override int WreckToLevel(int theWreckCount)
	{
		int itsLevel;
		if(theWreckCount < 3){ itsLevel = 0; }
		else if(theWreckCount < 10){ itsLevel = 1; }
		else{ itsLevel = 2; }		//10=<x
		return itsLevel;
	}
}
