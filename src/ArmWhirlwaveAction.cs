/*
 * Fires a 12-way radial burst. Start clones the Turret child twelve times, each rotated a further
 * 30° about Z to cover the full circle. Each clone picks an emitter chosen by layer and receives
 * the runtime level on its WhirlwaveDamage. TriggerOn starts FireSequence only when idle; it fires
 * every emitter motor at once and holds isFireActive for 1.45 s, and triggers during that window
 * are ignored.
 */
using System.Collections;
using UnityEngine;
[System.Serializable]
public class ArmWhirlwaveAction : ArmamentAction
{
	private Transform itsTransform;
	private AudioSource itsAudioSource;
	private Transform[] itsTurret;
	private Transform[] itsEmitter;
	private ParticleEmitterMotor[] itsEmitterMotor;
	private bool isFireActive;
	
	public override void Awake()
	{
		itsTransform = transform;
		itsAudioSource = audio;
		isFireActive = false;
	}

	public override void Start() {
		int theActualLevel = GetRuntimeLevel();

		float theTurretHeight = itsTransform.localPosition.y;
		Transform theTurretOrigin = itsTransform.Find("Turret");
		// Layer 11 selects the emitter ending in P; every other layer selects the one ending in E.
		Transform theEmitterOrigin = theTurretOrigin.Find((gameObject.layer == 11) ? "FireEmitterP" : "FireEmitterE");
		Vector3 theTurretPosition = theTurretOrigin.localPosition;
		// Cancels this transform's local height so the turrets sit level with the parent's origin
		// when unrotated. The clones are built after this and copy the template's world position.
		theTurretPosition.y = -theTurretHeight;
		theTurretOrigin.localPosition = theTurretPosition;
		itsTurret = new Transform[12];
		itsEmitter = new Transform[12];
		itsEmitterMotor = new ParticleEmitterMotor[12];
		for (int theIndex = 0; theIndex < 12; theIndex ++)
		{
			// Clones take the template's world position and rotation, then get reparented under
			// this transform.
			itsTurret[theIndex] = ((GameObject) Instantiate(theTurretOrigin.gameObject, theTurretOrigin.position, theTurretOrigin.rotation)).transform;
			itsTurret[theIndex].parent = itsTransform;
			itsEmitter[theIndex] = itsTurret[theIndex].Find((gameObject.layer == 11) ? "FireEmitterP" : "FireEmitterE");
			itsEmitter[theIndex].GetComponent<WhirlwaveDamage>().SetPowerRate(theActualLevel);
			itsEmitterMotor[theIndex] = itsEmitter[theIndex].GetComponent<ParticleEmitterMotor>();
			// A world rotation of 30° × index about Z places clone 0 at 0° and clone 11 at 330°.
			itsTurret[theIndex].rotation = Quaternion.Euler(0, 0, 30 * theIndex);
		}
	}
	
	public override void TriggerOn()
	{
		// Guarding on isFireActive stops overlapping bursts while the 1.45 s sequence runs.
		if (!isFireActive) StartCoroutine(FireSequence());
	}
	
	IEnumerator FireSequence()
	{
		isFireActive = true;
		if (itsAudioSource) itsAudioSource.Play();
		foreach (ParticleEmitterMotor theEmitterMotor in itsEmitterMotor)
			theEmitterMotor.StartCoroutine(theEmitterMotor.ParticleFire(0));
		yield return new WaitForSeconds(1.45f);
		isFireActive = false;
	}
	
	public override bool GetStatus() {
		return isFireActive;
	}
	
	public override int GetArmamentId() {
		return 61;
	}
	
	public override string GetDisplayName() {
		return "Whirlwave";
	}
	
	public override Vector4 GetActionRange() {
		return new Vector4(50, 180, 0.6f, 1.5f); // Range, Angle, Heigh, Offset
	}

	public override int WreckToLevel(int theWreckCount)
	{
		int theLevel;
		// Uses the same thresholds as the Thunderbolt: 5, 15, 50, 150 and 500 wrecks map to levels
		// 1–5.
		if (theWreckCount <  50) {
			if (theWreckCount <  5) theLevel = 0;
			else if (theWreckCount < 15) theLevel = 1;
			else theLevel = 2;
		}
		else if (theWreckCount < 150) theLevel = 3;
		else if (theWreckCount < 500) theLevel = 4;
		else theLevel = 5;
		return theLevel;
	}
	
	public override void Main()
	{
	}
}
