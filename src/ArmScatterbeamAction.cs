/*
 * Fires a beam that sweeps side to side while the trigger is held and damages whatever a sphere
 * cast from the FireGuide child reaches. Each Update first rotates FireGuide about its local z
 * axis, then casts along its up direction. It moves through the same itsFirePhase steps as a
 * straight beam: 0 is idle, 1 is drawn to full range with no hit, and 2 ends on a hit with the
 * impact emitter running. TriggerOn and TriggerOff only set isFireActive. Power is itsBeamPower
 * scaled by the clamped runtime level and the luck shift.
 */
using UnityEngine;

[System.Serializable]
public class ArmScatterbeamAction : ArmamentAction
{
	public float itsBeamRange;
	public float itsBeamPower;
	public float itsBeamAngle;

	private Transform itsTransform;
	private Transform itsFireGuide;
	private LineRenderer itsLineRenderer;
	private LoopAudio itsLoopAudio;
	private Transform itsHitTransform;
	private ParticleEmitter itsHitEmitter;
	private float itsActualBeamRange;
	private int itsBeamMask;
	private Vector3 itsLocalOrigin;
	private float itsPowerRate;
	private float itsLuckShift;
	private float itsActualPower;
	private int itsFirePhase;
	private float itsStartTime;
	private bool isFireActive;

	public override void Awake()
	{
		itsTransform = transform;
		itsLoopAudio = GetComponent<LoopAudio>();
		// The cast origin sits 0.5 units behind the transform, so the extra 0.5 keeps the reach at
		// itsBeamRange measured from the transform.
		itsActualBeamRange = itsBeamRange + 0.5f;
		itsLocalOrigin = new Vector3(0, -0.5f, 0);
		itsPowerRate = 1;
		itsLuckShift = 1;
		itsActualPower = itsBeamPower;
		itsFirePhase = 0;
		// Random.value adds up to one second of offset, so separate instances sweep out of step
		// with each other.
		itsStartTime = Time.time + Random.value;
		isFireActive = false;
	}

	public override void Start()
	{
		itsFireGuide = itsTransform.Find("FireGuide");
		// FireGuide is moved to the cast origin, and its LineRenderer turns with it during the
		// sweep.
		itsFireGuide.localPosition = itsLocalOrigin;
		itsLineRenderer = itsFireGuide.GetComponent<LineRenderer>();
		itsHitTransform = itsTransform.Find("HitEmitter");
		itsHitEmitter = itsHitTransform.particleEmitter;
		
		// 31<<11 sets layer bits 11 to 15. On layer 11 the mask is 29<<11, which leaves out layer
		// 12.
		itsBeamMask = (gameObject.layer != 11) ? 31 << 11 : 29 << 11;
		SetPowerRate (GetRuntimeLevel ());
	}

	public override void Update()
	{
		if (isFireActive) {
			// The angle swings from -itsBeamAngle to +itsBeamAngle and back once per second. At 0
			// s elapsed the angle is -itsBeamAngle, at 0.25 s it is 0, at 0.5 s it is
			// +itsBeamAngle, and at 1 s it is -itsBeamAngle again.
			itsFireGuide.localEulerAngles = new Vector3(0, 0, (Mathf.PingPong((Time.time - itsStartTime) * 4, 2) - 1) * itsBeamAngle);

			if (itsFirePhase < 1) {
				// On the first frame of firing, starts the audio and enables the line, then enters
				// phase 1 or phase 2 depending on the cast.
				if (itsLoopAudio) itsLoopAudio.PlayAudio(0.1f);
				Vector3 theSearchOrigin = itsFireGuide.position;
				RaycastHit theHit;
				if (Physics.SphereCast(theSearchOrigin, 0.15f, itsFireGuide.up, out theHit, itsActualBeamRange, itsBeamMask)) {
					DamageDetector theDetector = theHit.collider.GetComponent<DamageDetector>();
					// Damage is applied on every Update while the cast hits, along the direction
					// from FireGuide to the hit point.
					if (theDetector) theDetector.HitRadius (itsActualPower * (theHit.point - theSearchOrigin).normalized, 10, false);
					itsLineRenderer.SetPosition(1, Vector3.up * theHit.distance);
					itsLineRenderer.enabled = true;
					itsHitTransform.position = theHit.point;
					itsHitEmitter.emit = true;
					itsHitEmitter.Simulate(0.1f);
					itsFirePhase = 2;
				}
				else {
					itsLineRenderer.SetPosition(1, Vector3.up * itsBeamRange);
					itsLineRenderer.enabled = true;
					itsFirePhase = 1;
				}
			}
			else {
				Vector3 theSearchOrigin = itsFireGuide.position;
				RaycastHit theHit;
				if (Physics.SphereCast(theSearchOrigin, 0.15f, itsFireGuide.up, out theHit, itsActualBeamRange, itsBeamMask)) {
					DamageDetector theDetector = theHit.collider.GetComponent<DamageDetector>();
					if (theDetector) theDetector.HitRadius (itsActualPower * (theHit.point - theSearchOrigin).normalized, 10, false);
					itsLineRenderer.SetPosition(1, Vector3.up * theHit.distance);
					itsHitTransform.position = theHit.point;
					// The impact emitter restarts only on the change from phase 1 to phase 2.
					if (itsFirePhase < 2) {
						itsHitEmitter.emit = true;
						itsHitEmitter.Simulate(0.1f);
						itsFirePhase = 2;
					}
				}
				else if (1 < itsFirePhase) {
					// A miss after a hit drops back to phase 1, which stops the impact emitter and
					// returns the line to full range.
					itsHitEmitter.emit = false;
					itsHitEmitter.ClearParticles();
					itsLineRenderer.SetPosition(1, Vector3.up * itsBeamRange);
					itsFirePhase = 1;
				}
			}
		}
		else if (0 < itsFirePhase) {
			// Teardown runs once after TriggerOff, and resetting to phase 0 keeps it from
			// repeating.
			if (itsLoopAudio) itsLoopAudio.StopAudio(0.1f);
			itsLineRenderer.enabled = false;
			itsHitEmitter.emit = false;
			itsHitEmitter.ClearParticles();
			itsHitTransform.localPosition = Vector3.zero;
			itsFirePhase = 0;
		}
	}

	private void SetPowerRate(float theValue)
	{
		itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10);
		itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
	}
	
	public override void SetLuckLevel(int theLevel)
	{
		itsLuckShift = 1 + theLevel * 0.01f;
		itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
	}

	public override void TriggerOn()
	{
		isFireActive = true;
	}

	public override void TriggerOff()
	{
		isFireActive = false;
	}

	public override bool GetStatus()
	{
		return isFireActive;
	}

	public override int GetArmamentId()
	{
		return 32;
	}
	
	public override string GetDisplayName()
	{
		return "Scatterbeam";
	}
	
	public override Vector4 GetActionRange()
	{
		return new Vector4(itsBeamRange, itsBeamAngle, 0, 0);
	}
	
	public override int WreckToLevel(int theWreckCount)
	{
		int theLevel;
		// Under 5 wrecks gives level 0. The thresholds 5, 15, 50, 150 and 500 each raise the level
		// by one, up to 5.
		if (theWreckCount < 50) {
			if (theWreckCount < 5) theLevel = 0;
			else if (theWreckCount < 15) theLevel = 1;
			else theLevel = 2;
		}
		else {
			if (theWreckCount < 150) theLevel = 3;
			else if (theWreckCount < 500) theLevel = 4;
			else theLevel = 5;
		}
		return theLevel;
	}

	public override void Main()
	{
	}
}
