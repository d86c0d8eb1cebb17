/*
 * Drives a held tractor beam through a phase state machine in Update while the trigger is held.
 * Phase 0 starts audio and shows a stub line, phase 1 casts straight along local up to find a
 * target, and phase 2 re-aims at the latched target every frame and pulls it. Losing the target
 * drops back to phase 1. Releasing the trigger stops audio, hides the line and resets to phase 0.
 * The line's first vertex stays at itsLocalOrigin, and its second is placed along
 * itsBeamDirection, which is kept in this transform's local frame.
 */
using UnityEngine;
[System.Serializable]
public class ArmTractorbeamAction : ArmamentAction
{
	public float itsBeamRange;
	public float itsBeamPower;
	public float itsSpeedLimit;
	public float itsBreakingRate;
	private Transform itsTransform;
	private LineRenderer itsLineRenderer;
	private LoopAudio itsLoopAudio;

	private Transform itsTarget; // NULL
	private DamageDetector itsTargetDamageDetector; // NULL
	private float itsActualBeamRange; // itsBeamRange + 0.5f;
	private Vector3 itsBeamDirection;
	private int itsBeamMask;
	private Vector3 itsLocalOrigin;

	private float itsPowerRate;
	private float itsLuckShift;
	private int itsFirePhase;
	private bool isFireActive;
	
	public override void Awake()
	{
		itsTransform = transform;
		itsLoopAudio = GetComponent<LoopAudio>();
		// Adds 0.5 to the range to offset the cast origin sitting 0.5 below the transform.
		itsActualBeamRange = itsBeamRange + 0.5f;
		itsLocalOrigin = new Vector3(0, -0.5f, 0);
		itsPowerRate = 1.0f;
		itsLuckShift = 1.0f;
		itsFirePhase = 0;
		isFireActive = false;
	}
	
	public override void Start()
	{
		itsLineRenderer = GetComponent<LineRenderer>();
		itsLineRenderer.SetPosition(0, itsLocalOrigin);
		itsBeamMask = (gameObject.layer == 11) ? 0xe800 : 0xf800;
	}

	public override void Update() {
		
		if (isFireActive) {
			switch (itsFirePhase) {
				
				case 0: {
					if (itsLoopAudio) itsLoopAudio.PlayAudio(0.1f);
					// 0.15 matches the cast's sphere radius; the stub line is drawn at that
					// length.
					itsBeamDirection = Vector3.up;
					itsLineRenderer.SetPosition(1, itsBeamDirection * 0.15f);
					itsLineRenderer.enabled = true;
					itsTarget = null;
					itsFirePhase ++;
				}
				break;
			
				case 1: {
					Vector3 theWorldOrigin = itsTransform.TransformPoint(itsLocalOrigin);
					RaycastHit hit;
					if (Physics.SphereCast(theWorldOrigin, 0.15f, itsTransform.up, out hit, itsActualBeamRange, itsBeamMask))
					{
						itsTarget = hit.collider.transform;
						itsTargetDamageDetector = itsTarget.GetComponent<DamageDetector>();
						if (itsTargetDamageDetector)
						{
							Vector3 theDirection = (theWorldOrigin - itsTarget.position).normalized;
							// The first contact gives a light tug of 0.1 × power toward the beam
							// origin.
							itsTargetDamageDetector.HitForce(theDirection * 0.1f * itsBeamPower, 1);
						}
						// hit.distance is where the sphere's center stops, so adding the 0.15
						// radius makes the line reach the surface.
						itsLineRenderer.SetPosition(1, itsBeamDirection * (hit.distance + 0.15f));
						itsFirePhase = 2;
					}
					else itsLineRenderer.SetPosition(1, itsBeamDirection * (itsBeamRange));
				}
				break;
			
				case 2: {
					if (itsTarget) {
						Vector3 theWorldOrigin = itsTransform.TransformPoint(itsLocalOrigin);
						Vector3 theLocalBeamDirection = itsTransform.InverseTransformDirection(itsTarget.position - theWorldOrigin).normalized;
						float theAngle = Vector3.Angle(theLocalBeamDirection, Vector3.up);
						// The beam may lean at most 3° from local up. Slerp with t = 3/angle takes
						// exactly that share of the turn; for a target 10° off, t is 0.3, which
						// gives 3°.
						if (theAngle < 3) itsBeamDirection = theLocalBeamDirection;
						else itsBeamDirection = Vector3.Slerp(Vector3.up, theLocalBeamDirection, 3 / theAngle);
						Vector3 theWorldBeamDirection = itsTransform.TransformDirection(itsBeamDirection);
						
						RaycastHit hit;
						if (Physics.SphereCast(theWorldOrigin, 0.15f, theWorldBeamDirection, out hit, itsActualBeamRange, itsBeamMask))
						{
							Transform theTargetTransform = hit.collider.transform;
							// The pull applies only if the re-aimed cast still strikes the same
							// transform; anything blocking it drops the lock.
							if (theTargetTransform == itsTarget)
							{
								if (itsTargetDamageDetector)
								{
									Vector3 theDirection = (theWorldOrigin - itsTarget.position).normalized;
									Rigidbody theRigidBody = hit.rigidbody;
									if (theRigidBody)
									{
										Vector3 theVelocity = theRigidBody.velocity;
										// Target speed along the pull direction is positive when
										// it is already moving toward the origin.
										float theRelativeSpeed = Vector3.Dot(theDirection, theVelocity);
										// The pull weakens as the target approaches itsSpeedLimit.
										// With a limit of 10, approaching at 5 gives 0.5, and
										// receding at 5 gives 1.5. The result is clamped to
										// 0.01–2.
										float theSpeedFactor = Mathf.Clamp(1 - theRelativeSpeed / itsSpeedLimit, 0.01f, 2.0f);
										// The sideways part of the velocity is subtracted, scaled
										// by itsBreakingRate, to damp orbiting and drift.
										Vector3 theRadialRemain = theVelocity - theDirection * theRelativeSpeed;
										itsTargetDamageDetector.HitForce(theDirection * theSpeedFactor * itsBeamPower - theRadialRemain * itsBreakingRate, 1);
									}
									else
									{
										if (Application.isEditor) print("no rigidbody");
										// Without a rigidbody, no speed can be read, so it falls
										// back to the fixed light tug.
										itsTargetDamageDetector.HitForce(theDirection * 0.1f * itsBeamPower, 1);
									}
								}
								itsLineRenderer.SetPosition(1, itsBeamDirection * (hit.distance + 0.15f));
							}
							else itsTarget = null;
						}
						else itsTarget = null;
					}

					// Also catches a target destroyed since the last frame.
					if (!itsTarget) {
						itsBeamDirection = Vector3.up;
						itsLineRenderer.SetPosition(1, itsBeamDirection * 0.15f);
						itsFirePhase = 1;
					}
				}
				break;
				
			}
		} else if (0 < itsFirePhase) {
			if (itsLoopAudio) itsLoopAudio.StopAudio(0.1f);
			itsLineRenderer.enabled = false;
			itsFirePhase = 0;
		}
	}
	
	public override void TriggerOn() { // open
		isFireActive = true;
	}
	
	public override void TriggerOff() { // close
		isFireActive = false;
	}
	
	public override bool GetStatus() {
		return isFireActive;
	}
	
	public override int GetArmamentId() {
		return 86;
	}

	public override string GetDisplayName() {
		return "Tractorbeam";
	}
	
	public override Vector4 GetActionRange() {
		return new Vector4(itsBeamRange, 0, 0, 0); // Range, Angle, Heigh, Offset
	}

	public override int WreckToLevel(int theWreckCount)
	{
		int theLevel;
		// Levels are 0 below 5 wrecks and 1 from 5 on.
		if (theWreckCount <  5) theLevel = 0;
		else theLevel = 1;
		return theLevel;
	}

	public override void Main() {
	}
}
