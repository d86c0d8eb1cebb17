/*
 * Turns the armament into a toggled gravity well. While active, each Update scans a 50-unit sphere
 * and acts on every collider outside its own root hierarchy whose DamageDetector reports
 * RefMainBody. Targets farther than 15 units are pulled in. Closer targets take radial damage and
 * are held in a ring, pulled between 12.5 and 15 units and pushed inside 12.5. SetPowerRate and
 * SetLuckLevel share one product formula for the damage strength, and the Trigger methods switch
 * the active flag together with sound and particles.
 */
using UnityEngine;

[System.Serializable]
public class ArmPitfallAction : ArmamentAction
{
	public float itsAttractPower;
	public float itsRadiusPower;

	private Transform itsTransform;
	private AudioSource itsAudioSource;
	private GameObject itsEmitter;
	private ParticleEmitter itsEmitterComponent;
	private float itsPowerRate;
	private float itsLuckShift;
	private float itsActualPower;
	private bool isPowerActive;

	public override void Awake()
	{
		itsTransform = transform;
		itsAudioSource = audio;
		itsPowerRate = 1;
		itsLuckShift = 1;
		itsActualPower = itsRadiusPower;
		isPowerActive = false;
	}

	public override void Start()
	{
		itsEmitter = itsTransform.Find ("EffectEmitter").gameObject;
		itsEmitterComponent = itsEmitter.particleEmitter;
		// A panLevel of 0 makes the sound non-positional when the owning root is tagged Player.
		if (itsTransform.root.tag == "Player") itsAudioSource.panLevel = 0;
		SetPowerRate (GetRuntimeLevel ());
	}

	public override void Update()
	{
		if (isPowerActive) {
			Collider[] cols = Physics.OverlapSphere(itsTransform.position, 50);
			if (cols != null) {
				Transform rootTransform = itsTransform.root;
				foreach (Collider col in cols) {
					// Skips colliders that belong to the same root object, so the well never acts
					// on its owner.
					if (col.transform.root != rootTransform) {
						DamageDetector detector = col.GetComponent(typeof(DamageDetector)) as DamageDetector;
						if (detector && detector.RefMainBody()) {
							// diff points from the target toward this armament, so a positive
							// multiple pulls the target in and a negative one pushes it away.
							Vector3 diff = itsTransform.position - col.transform.position;
							
							// Example: at 20 units only the pull applies. At 14 units the target
							// takes damage plus a doubled pull, and at 10 units damage plus a push
							// of three times the attract power.
							if (15 < diff.magnitude) {
								detector.HitForce(diff.normalized * itsAttractPower, 1);
							}
							else {
								detector.HitRadius(itsActualPower * diff.normalized, 5, false);

								if (12.5f < diff.magnitude) { //Orbiting effect
									detector.HitForce(diff.normalized * itsAttractPower * 2, 1);
								}
								else {
									detector.HitForce(diff.normalized * itsAttractPower * -3, 1);
								}
							}
						}
					}
				}
			}
		}
	}

	private void SetPowerRate(float theValue)
	{
		// Level 0 is clamped up to 0.5. For example, level 3 with luck level 20 gives
		// itsRadiusPower × 3 × 1.2.
		itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10);
		itsActualPower = itsRadiusPower * itsPowerRate * itsLuckShift;
	}
	
	public override void SetLuckLevel(int theLevel)
	{
		itsLuckShift = 1 + theLevel * 0.01f;
		itsActualPower = itsRadiusPower * itsPowerRate * itsLuckShift;
	}

	public override void TriggerOn()
	{
		if (isPowerActive) {
			isPowerActive = false;
			itsAudioSource.Stop();
			itsEmitterComponent.emit = false;
			itsEmitterComponent.ClearParticles();
		}
		else {
			isPowerActive = true;
			itsAudioSource.Play();
			itsEmitterComponent.emit = true;
			// Four 0.2 s steps advance the fresh emission by 0.8 s in total.
			itsEmitterComponent.Simulate(0.2f);
			itsEmitterComponent.Simulate(0.2f);
			itsEmitterComponent.Simulate(0.2f);
			itsEmitterComponent.Simulate(0.2f);
		}
	}

	public override void TriggerOut()
	{
		if (isPowerActive) {
			isPowerActive = false;
			itsAudioSource.Stop();
			itsEmitterComponent.emit = false;
			itsEmitterComponent.ClearParticles();
		}
	}

	public override bool GetStatus()
	{
		return isPowerActive;
	}
	
	public override int GetArmamentId()
	{
		return 54;
	}
	
	public override string GetDisplayName()
	{
		return "Pitfall";
	}
	
	public override bool GetOffsetMode()
	{
		return false;
	}
	
	public override Vector4 GetActionRange()
	{
		return new Vector4(50, 180, 0, -1);
	}
	
	public override int WreckToLevel(int theWreckCount)
	{
		// Under 5 wrecks gives level 0, 5 to 14 gives 1, 15 to 49 gives 2, and 50 or more gives 3.
		int theLevel;
		if (theWreckCount < 15) {
			if (theWreckCount < 5) theLevel = 0;
			else theLevel = 1;
		}
		else {
			if (theWreckCount < 50) theLevel = 2;
			else theLevel = 3;
		}
		return theLevel;
	}

	public override void Main()
	{
	}
}
