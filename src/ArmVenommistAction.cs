/*
 * Sprays particles in toggle mode while firing is active. Each frame it estimates the carrier's
 * velocity from its position change and emits particles at a fixed 0.02 s game-time step.
 * Particles are placed on a spinning unit circle in the local XY plane and thrown outward at 35,
 * plus the carrier's velocity, so the mist travels with the carrier. Start hands the runtime level
 * to the RadiusDamage on the FireEmitter child.
 */
using UnityEngine;
[System.Serializable]
public class ArmVenommistAction : ArmamentAction
{
	private Transform itsTransform;
	private ParticleEmitter itsEmitter;
	private bool isFireActive;
	private Vector3 itsLastPosition;
	private Vector3 itsLastSpeed;
	private float itsParticleTime;

	public override void Awake()
	{
		itsTransform = transform;
		isFireActive = false;
		itsLastPosition = itsTransform.position;
		itsLastSpeed = Vector3.zero;
	}
	
	public override void Start()
	{
		itsEmitter = itsTransform.Find("FireEmitter").particleEmitter;
		// The emitter's damage component receives the level, since this action itself deals no
		// damage.
		itsEmitter.GetComponent<RadiusDamage>().SetPowerRate(GetRuntimeLevel());
	}

	public override void Update() {
		float theTime;
		// Speed is averaged with the previous frame to smooth jitter; a paused frame (zero
		// deltaTime) keeps the previous frame's.
		Vector3 theSpeed = (0 < Time.deltaTime) ? ((itsTransform.position - itsLastPosition) / Time.deltaTime + itsLastSpeed) * 0.5f : itsLastSpeed;
		if (isFireActive)
		{
			theTime = Time.time;
			// Catches up on every 0.02 s step up to now. For example, a 0.05 s frame emits two or
			// three particles.
			while (itsParticleTime <= theTime) {
				// The spawn angle advances 0.864 rad per particle, which spreads consecutive
				// particles around the circle.
				float theAngle = itsParticleTime * 43.2f;
				Vector3 theOrigin = new Vector3(Mathf.Cos(theAngle), Mathf.Sin(theAngle), 0);
				// Each spawn point is shifted back along the carrier's motion by 0.018 s of
				// travel.
				Vector3 theGlobalOrigin = itsTransform.TransformPoint(theOrigin) - theSpeed * 0.018f;
				Vector3 theVelocity = itsTransform.TransformDirection(theOrigin * 35) + theSpeed;
				itsEmitter.Emit(theGlobalOrigin, theVelocity, Random.Range(0.8f, 1.2f), Random.Range(3, 3.5f), Color.white);
				itsParticleTime += 0.02f;
			}
		}
		// Runs even while idle, so speed is already settled when firing starts.
		itsLastSpeed = theSpeed;
		itsLastPosition = itsTransform.position;
	}
	
	public override void TriggerOn() // open
	{
		if (isFireActive)
			isFireActive = false;
		else
		{
			isFireActive = true;
			// Resets the particle clock on start; otherwise the loop would emit a burst for all
			// the idle time.
			itsParticleTime = Time.time;
		}
	}
	
	public override void TriggerOut() // close
	{
		if (isFireActive)	
			isFireActive = false;
	}

	public override bool GetStatus() {
		return isFireActive;
	}

	public override int GetArmamentId() {
		return 93;
	}

	public override string GetDisplayName() {
		return "Venommist";
	}
	
	public override bool GetOffsetMode() {
		return false;
	}
	
	public override Vector4 GetActionRange() {
		return new Vector4(30, 180, 1, -1);
	}

	public override int WreckToLevel(int theWreckCount)
	{
		int theLevel;
		if (theWreckCount <  5) theLevel = 0;
		else theLevel = 1;
		return theLevel;
	}

	public override void Main() {
	}

}
