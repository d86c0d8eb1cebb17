/*
 * Fires a rapid stream of blasts by cycling through a pool of eight particle emitters, one every
 * 0.125 seconds while the trigger is held. Start builds the pool from the FireEmitter child and
 * seven copies of it, gives all eight the runtime level as their BlastDamage power rate, and
 * caches each ParticleEmitterMotor. TriggerOn starts FireSequence, and TriggerOff clears
 * isFireActive, which ends the loop after its current wait. isFireBusy keeps a second loop from
 * running alongside the first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ArmPumpkinbelchAction : ArmamentAction
{
	private Transform itsTransform;
	private AudioSource itsAudioSource;
	private GameObject[] itsEmitter;
	private ParticleEmitterMotor[] itsEmitterMotor;
	private ParticleEmitter itsEffectEmitter;
	private int itsCurrentEmitter;
	private bool isFireActive;
	private bool isFireBusy;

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
		itsEmitter = new GameObject[8];
		
		Transform firstTransform = itsTransform.Find ("FireEmitter");
		itsEmitter[0] = firstTransform.gameObject;
		Vector3 pos = firstTransform.position;
		Quaternion rot = firstTransform.rotation;
		
		ParticleEmitter emitter = itsEmitter[0].particleEmitter;
		int lv = GetRuntimeLevel();
		// Above level 1 the emission counts are set to the level before cloning, so the seven
		// copies inherit them. Levels 0 and 1 keep the emitter's own counts.
		if (1 < lv) {
			emitter.maxEmission = lv;
			emitter.minEmission = lv;
		}
		
		// The copies are placed at the original's position and rotation and parented under this
		// transform.
		itsEmitter[1] = Instantiate (itsEmitter[0], pos, rot) as GameObject;
		itsEmitter[1].transform.parent = itsTransform;
		itsEmitter[2] = Instantiate (itsEmitter[0], pos, rot) as GameObject;
		itsEmitter[2].transform.parent = itsTransform;
		itsEmitter[3] = Instantiate (itsEmitter[0], pos, rot) as GameObject;
		itsEmitter[3].transform.parent = itsTransform;
		itsEmitter[4] = Instantiate (itsEmitter[0], pos, rot) as GameObject;
		itsEmitter[4].transform.parent = itsTransform;
		itsEmitter[5] = Instantiate (itsEmitter[0], pos, rot) as GameObject;
		itsEmitter[5].transform.parent = itsTransform;
		itsEmitter[6] = Instantiate (itsEmitter[0], pos, rot) as GameObject;
		itsEmitter[6].transform.parent = itsTransform;
		itsEmitter[7] = Instantiate (itsEmitter[0], pos, rot) as GameObject;
		itsEmitter[7].transform.parent = itsTransform;
		
		// All eight emitters, the original included, receive the same runtime level as their power
		// rate.
		itsEmitter[0].GetComponent<BlastDamage>().SetPowerRate(lv);
		itsEmitter[1].GetComponent<BlastDamage>().SetPowerRate(lv);
		itsEmitter[2].GetComponent<BlastDamage>().SetPowerRate(lv);
		itsEmitter[3].GetComponent<BlastDamage>().SetPowerRate(lv);
		itsEmitter[4].GetComponent<BlastDamage>().SetPowerRate(lv);
		itsEmitter[5].GetComponent<BlastDamage>().SetPowerRate(lv);
		itsEmitter[6].GetComponent<BlastDamage>().SetPowerRate(lv);
		itsEmitter[7].GetComponent<BlastDamage>().SetPowerRate(lv);
		
		itsEmitterMotor = new ParticleEmitterMotor[8];
		itsEmitterMotor[0] = itsEmitter[0].GetComponent<ParticleEmitterMotor>();
		itsEmitterMotor[1] = itsEmitter[1].GetComponent<ParticleEmitterMotor>();
		itsEmitterMotor[2] = itsEmitter[2].GetComponent<ParticleEmitterMotor>();
		itsEmitterMotor[3] = itsEmitter[3].GetComponent<ParticleEmitterMotor>();
		itsEmitterMotor[4] = itsEmitter[4].GetComponent<ParticleEmitterMotor>();
		itsEmitterMotor[5] = itsEmitter[5].GetComponent<ParticleEmitterMotor>();
		itsEmitterMotor[6] = itsEmitter[6].GetComponent<ParticleEmitterMotor>();
		itsEmitterMotor[7] = itsEmitter[7].GetComponent<ParticleEmitterMotor>();

		itsEffectEmitter = itsTransform.Find ("EffectEmitter").particleEmitter;
	}

	public override void TriggerOn()
	{
		if (!isFireActive) {
			isFireActive = true;
			StartCoroutine(FireSequence());
		}
	}

	public override void TriggerOff()
	{
		if (isFireActive) isFireActive = false;
	}

	IEnumerator FireSequence()
	{
		// If TriggerOff and TriggerOn arrive within one 0.125 s wait, the old loop is still
		// running and sees isFireActive true again. The new coroutine therefore exits here at
		// once.
		if (!isFireBusy) {
			isFireBusy = true;
			itsEffectEmitter.emit = true;
			
			while (isFireActive) {
				if (itsAudioSource) itsAudioSource.Play();
				// The shot runs as a coroutine on the motor's own component. The index then wraps
				// from 7 back to 0, so at 8 shots per second each emitter is reused once per
				// second.
				itsEmitterMotor[itsCurrentEmitter].StartCoroutine(itsEmitterMotor[itsCurrentEmitter].ParticleFire(0));
				itsCurrentEmitter = (itsCurrentEmitter < 7) ? itsCurrentEmitter + 1 : 0;
				yield return new WaitForSeconds(0.125f);
			}
			
			itsEffectEmitter.emit = false;
			isFireBusy = false;
		}
	}

	public override bool GetStatus()
	{
		return isFireActive;
	}
	
	public override int GetArmamentId()
	{
		return 48;
	}
	
	public override string GetDisplayName()
	{
		return "Pumpkinbelch";
	}
	
	public override Vector4 GetActionRange()
	{
		return new Vector4(24, 25, 0.8f, 0);
	}
	
	public override int WreckToLevel(int theWreckCount)
	{
		int theLevel;
		// Under 3 wrecks gives level 0, 3 to 9 gives 1, and 10 or more gives 2.
		if (theWreckCount < 3) theLevel = 0;
		else if (theWreckCount < 10) theLevel = 1;
		else theLevel = 2;
		return theLevel;
	}

	public override void Main()
	{
	}
}
