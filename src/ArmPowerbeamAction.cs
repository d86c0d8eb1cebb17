/*
 * Draws a continuous beam along the armament's up axis while the trigger is held and damages
 * whatever the sphere cast reaches. TriggerOn and TriggerOff only set isFireActive, and Update
 * does all the work through itsFirePhase. Phase 0 is idle, 1 is a beam drawn to full range with no
 * hit, and 2 is a beam ending on a hit with the impact emitter running. Audio and the emitter
 * start or stop only when the phase changes, not every frame. Power is itsBeamPower scaled by the
 * clamped runtime level and the luck shift.
 */
using UnityEngine;

[System.Serializable]
public class ArmPowerbeamAction : ArmamentAction
{
	public float itsBeamRange;
	public float itsBeamPower;

	private Transform itsTransform;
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
	private bool isFireActive;

	public override void Awake()
	{
		itsTransform = transform;
		itsLoopAudio = GetComponent<LoopAudio>();
		// The cast starts 0.5 units behind the transform at itsLocalOrigin, so the extra 0.5 keeps
		// the reach at itsBeamRange measured from the transform.
		itsActualBeamRange = itsBeamRange + 0.5f;
		itsLocalOrigin = new Vector3(0, -0.5f, 0);
		itsPowerRate = 1;
		itsLuckShift = 1;
		itsActualPower = itsBeamPower;
		itsFirePhase = 0;
		isFireActive = false;
	}

	public override void Start()
	{
		itsLineRenderer = GetComponent<LineRenderer>();
		// Point 0 stays fixed at the origin, and Update only ever moves point 1.
		itsLineRenderer.SetPosition(0, itsLocalOrigin);
		itsHitTransform = itsTransform.Find("HitEmitter");
		itsHitEmitter = itsHitTransform.particleEmitter;

		// 31<<11 sets layer bits 11 to 15. On layer 11 the mask is 29<<11, which sets bits 11, 13,
		// 14 and 15 and leaves out layer 12.
		itsBeamMask = (gameObject.layer != 11) ? 31 << 11 : 29 << 11;
		SetPowerRate (GetRuntimeLevel ());
	}

	public override void Update()
	{
		if (isFireActive) {
			// On the first frame of firing, starts the audio and enables the line, then enters
			// phase 1 or phase 2 depending on the cast.
			if (itsFirePhase < 1) {
				if (itsLoopAudio) itsLoopAudio.PlayAudio(0.1f);
				Vector3 theSearchOrigin = itsTransform.TransformPoint(itsLocalOrigin);
				RaycastHit theHit;
				if (Physics.SphereCast(theSearchOrigin, 0.15f, itsTransform.up, out theHit, itsActualBeamRange, itsBeamMask)) {
					DamageDetector theDetector = theHit.collider.GetComponent<DamageDetector>();
					// Damage is applied on every Update while the cast hits, along the direction
					// from the cast origin to the hit point.
					if (theDetector) theDetector.HitRadius (itsActualPower * (theHit.point - theSearchOrigin).normalized, 2, false);
					// Adding the 0.15 cast radius carries the line past the sphere's travelled
					// distance to the contact.
					itsLineRenderer.SetPosition(1, Vector3.up * (theHit.distance + 0.15f));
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
				Vector3 theSearchOrigin = itsTransform.TransformPoint(itsLocalOrigin);
				RaycastHit theHit;
				if (Physics.SphereCast(theSearchOrigin, 0.15f, itsTransform.up, out theHit, itsActualBeamRange, itsBeamMask)) {
					DamageDetector theDetector = theHit.collider.GetComponent<DamageDetector>();
					if (theDetector) theDetector.HitRadius (itsActualPower * (theHit.point - theSearchOrigin).normalized, 2, false);
					itsLineRenderer.SetPosition(1, Vector3.up * (theHit.distance + 0.15f));
					itsHitTransform.position = theHit.point;
					// The impact emitter restarts only on the change from phase 1 to phase 2, not
					// on every hit frame.
					if (itsFirePhase < 2) {
						itsHitEmitter.emit = true;
						itsHitEmitter.Simulate(0.1f);
						itsFirePhase = 2;
					}
				}
				else if (1 < itsFirePhase) {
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
		return 26;
	}
	
	public override string GetDisplayName()
	{
		return "Powerbeam";
	}
	
	public override Vector4 GetActionRange()
	{
		return new Vector4(itsBeamRange, 0, 0, 0);
	}
	
	public override int WreckToLevel(int theWreckCount)
	{
		int theLevel;
		if (theWreckCount < 150) {
			if (theWreckCount < 50) {
				// Levels start at 1. Under 15 wrecks gives 1, 15 to 49 gives 2, 50 to 149 gives 3,
				// 150 to 499 gives 4, and 500 or more gives 5, which matches GetDefaultLevel.
				if (theWreckCount < 15) theLevel = 1;
				else theLevel = 2;
			}
			else {
				theLevel = 3;
			}
		}
		else {
			if (theWreckCount < 500) theLevel = 4;
			else theLevel = 5;
		}
		return theLevel;
	}
	
	public override int GetDefaultLevel()
	{
		return 1;
	}

	public override void Main()
	{
	}
}
