/*
 * A held beam that searches for a target, locks onto it, and then each frame pushes and slows it.
 * Update runs a phase machine. Phase 0 turns on sound and line. Phase 1 sweeps sphere casts from
 * the previous search direction toward the current up direction. Phase 2 follows the locked target
 * within 75 degrees of up, sending its DamageDetector a hit along the beam scaled by
 * itsActualPower and adding friction to its ThrustMotor. TriggerOn and TriggerOff only set
 * isFireActive, and after a release Update resets the visuals once. Power comes from the runtime
 * level in Start and from luck in SetLuckLevel.
 */
using UnityEngine;


[System.Serializable]
public class ArmCatchbeamAction	:	ArmamentAction {

		public float						itsBeamRange;
		public float						itsBeamPower;
		public float						itsBeamFriction;

		private	Transform					itsTransform;
		private	LineRenderer				itsLineRenderer;
		private	LoopAudio					itsLoopAudio;
		private	Transform					itsHitTransform;
		private	ParticleEmitter				itsHitEmitter;
		
		private	Transform					itsTarget;
		private	DamageDetector				itsTargetDamageDetector;
		private ThrustMotor					itsTargetThrustMotor;

		private	Vector3						itsSearchDirection;
		private	Vector3						itsBeamDirection;

		/// <summary>
		/// Half a unit longer than itsBeamRange, matching the origin's offset of half a unit below
		/// the pivot.
		/// </summary>
		private	float						itsActualBeamRange;
		private	int						itsBeamMask;
		private	Vector3						itsLocalOrigin;
		
		private	float						itsPowerRate;
		private	float						itsLuckShift;
		private	float						itsActualPower;
		
		/// <summary>
		/// 0 is idle or needing setup, 1 is searching, and 2 is locked on itsTarget.
		/// </summary>
		private	int						itsFirePhase;
		
		private	bool						isFireActive;
		
		public override void Awake () {
			itsTransform = transform;
			itsLoopAudio = GetComponent<LoopAudio>();
			itsActualBeamRange = itsBeamRange + 0.5f;
			itsLocalOrigin = new Vector3( 0, -0.5f, 0 );
			itsPowerRate = 1;
			itsLuckShift = 1;
			itsActualPower = itsBeamPower;
			itsFirePhase = 0;
			isFireActive = false;
		}
		
		public override void Start() {
			itsLineRenderer = GetComponent<LineRenderer>();
			itsLineRenderer.SetPosition(0, itsLocalOrigin);
			itsHitTransform = itsTransform.Find("HitEmitter");
			itsHitEmitter = itsHitTransform.particleEmitter;
			// Owners on layer 11 cast against layers 11, 13, 14 and 15. All other owners also
			// include layer 12.
			itsBeamMask = (gameObject.layer != 11) ? 1 << 11 | 1 << 12 | 1 << 13 | 1 << 14 | 1 << 15 : 1 << 11 | 1 << 13 | 1 << 14 | 1 << 15;
			SetPowerRate( GetRuntimeLevel() );
		}
		
		public override void Update () {
			RaycastHit theRayHit;
			Transform theHitTarget = null;
			Vector3 theOriginPosition;
			Vector3 theTargetDirection;
			Vector3 theBeamDirection;
			float theAngle = 0, thePhaseStep = 0, thePhaseRate = 0;
			bool hitCheck = false;
			Vector3 theUpDirection = itsTransform.up;
			if ( isFireActive ) {
				switch (itsFirePhase) {
					case 0:
						if (itsLoopAudio) itsLoopAudio.PlayAudio(0.1f);
						itsSearchDirection = theUpDirection;
						itsBeamDirection = Vector3.up;
						itsLineRenderer.SetPosition(1, itsBeamDirection * 0.15f);
						itsLineRenderer.SetColors( new Color( 0.8f, 1.0f, 0, 0.8f ), new Color( 0.8f, 1.0f, 0, 0.8f ) );
						itsLineRenderer.enabled = true;
						itsTarget = null;
						itsFirePhase = 1;
						break;
					case 1:
						// itsSearchDirection still holds the up direction from the last miss or
						// from setup. After the transform turns, the sweep covers the arc passed
						// over since then, so targets crossed between frames can still be caught.
						theAngle = Vector3.Angle( itsSearchDirection, theUpDirection );
						// The sweep moves in steps of about 0.73 degrees. For example, 7.3 degrees
						// between the directions gives a step of 0.1 and about ten casts this
						// frame, the last one exactly along up.
						if ( 0.73f < theAngle ) thePhaseStep = 0.73f / theAngle;
						else thePhaseStep = 1;
						thePhaseRate = 0;
						hitCheck = true;
						while( hitCheck ) {
							thePhaseRate += thePhaseStep;
							if ( 1 <= thePhaseRate ) {
								theTargetDirection = theUpDirection;
								hitCheck = false;
							}
							else theTargetDirection = Vector3.Slerp( itsSearchDirection, theUpDirection, thePhaseRate );
							theOriginPosition = itsTransform.TransformPoint( itsLocalOrigin );
							if ( Physics.SphereCast( theOriginPosition, 0.15f, theTargetDirection, out theRayHit, itsActualBeamRange, itsBeamMask ) ) {
								itsTarget = theRayHit.collider.transform;
								itsTargetDamageDetector = itsTarget.GetComponent<DamageDetector>();
								itsTargetThrustMotor = itsTarget.root.GetComponent<ThrustMotor>();
								// The drawn line stays along itsBeamDirection, which is local up
								// in this phase, at the hit distance; the hit particles, however,
								// move to the true hit point.
								itsLineRenderer.SetPosition(1, itsBeamDirection * ( theRayHit.distance + 0.15f ) + itsLocalOrigin);
								itsLineRenderer.SetColors( new Color( 1.0f, 1.0f, 0, 0.9f ), new Color( 1.0f, 1.0f, 0, 0.9f ) );
								itsHitTransform.position = theRayHit.point;
								itsHitEmitter.emit = true;
								itsHitEmitter.Simulate(0.1f);
								itsFirePhase = 2;
								hitCheck = false;
							}
							else if (!hitCheck) {
								itsLineRenderer.SetPosition(1, itsBeamDirection * itsBeamRange);
								itsLineRenderer.SetColors( new Color( 0.8f, 1.0f, 0, 0.8f ), new Color( 0.8f, 1.0f, 0, 0.8f ) );
								itsSearchDirection = theUpDirection;
							}
						}
						break;
					case 2:
						if (itsTarget) {
							theOriginPosition = itsTransform.TransformPoint( itsLocalOrigin );
							theTargetDirection = itsTransform.InverseTransformDirection( itsTarget.position - theOriginPosition ).normalized;
							theAngle = Vector3.Angle( theTargetDirection, Vector3.up );
							// Up to 75 degrees the beam points straight at the target. Between 75
							// and 90 the factor 75/angle limits it to 75 degrees: at 80 degrees
							// the factor is 0.9375, giving 75. At 90 or more it points straight
							// up.
							if ( theAngle < 75 ) itsBeamDirection = theTargetDirection;
							else if ( theAngle < 90 ) itsBeamDirection = Vector3.Slerp( Vector3.up, theTargetDirection, 75 / theAngle );
							else itsBeamDirection = Vector3.up;
							theBeamDirection = itsTransform.TransformDirection(itsBeamDirection);
							if ( Physics.SphereCast( theOriginPosition, 0.15f, theBeamDirection, out theRayHit, itsActualBeamRange, itsBeamMask ) ) {
								theHitTarget = theRayHit.collider.transform;
								// The lock holds only while the cast hits the same collider
								// transform. Anything that comes in between drops the target.
								if ( theHitTarget == itsTarget ) {
									if ( itsTargetDamageDetector ) {
										itsTargetDamageDetector.HitRadius( itsActualPower * ( theRayHit.point - theOriginPosition ).normalized, 2, false );
										itsTargetThrustMotor.AddExternalDragAdd( itsBeamFriction );
									}
									itsLineRenderer.SetPosition(1, itsBeamDirection * ( theRayHit.distance + 0.15f ) + itsLocalOrigin);
									itsHitTransform.position = theRayHit.point;
								}
								else itsTarget = null;
							}
							else itsTarget = null;
						}
						// Reached when the target was destroyed, blocked or missed. Searching
						// restarts from the current up direction.
						if (!itsTarget) {
							itsSearchDirection = theUpDirection;
							itsBeamDirection = Vector3.up;
							itsHitEmitter.emit = false;
							itsHitEmitter.ClearParticles();
							itsLineRenderer.SetPosition(1, itsBeamDirection * 0.15f);
							itsLineRenderer.SetColors( new Color( 0.8f, 1.0f, 0, 0.8f ), new Color( 0.8f, 1.0f, 0, 0.8f ) );
							itsFirePhase = 1;
						}
						break;
				}
			}
			else if ( 0 < itsFirePhase ) {
				if (itsLoopAudio) itsLoopAudio.StopAudio(0.1f);
				itsLineRenderer.enabled = false;
				itsHitEmitter.emit = false;
				itsHitEmitter.ClearParticles();
				itsHitTransform.localPosition = Vector3.zero;
				itsFirePhase = 0;
			}
		}
		
		private void SetPowerRate ( float theValue ) {
			// For example, runtime level 3 with luck 10 gives rate 3 and shift 1.1, so power is
			// 3.3 times itsBeamPower. Level 0 is clamped up to 0.5.
			itsPowerRate = Mathf.Clamp( theValue, 0.5f, 10 );
			itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
		}
		
		public override void SetLuckLevel ( int theLevel ) {
			// Each luck level adds 1 percent to the power. Power is recomputed from the stored
			// rate, so it does not matter which setter is called first.
			itsLuckShift = 1 + theLevel * 0.01f;
			itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
		}
		
		public override void TriggerOn () {
			isFireActive = true;
		}
		
		public override void TriggerOff () {
			isFireActive = false;
		}
		
		public override bool GetStatus () {
			return isFireActive;
		}
		
		public override int GetArmamentId () {
			return 38;
		}
		
		public override string GetDisplayName () {
			return "Catchbeam";
		}
		
		public override Vector4 GetActionRange () {
			return new Vector4( itsBeamRange, 75, 0, 0 );
		}
		
		public override int WreckToLevel ( int theWreckCount ) {
			// Zero to four wrecks give level 0, five to fourteen give 1, fifteen to forty-nine
			// give 2, and fifty or more give 3.
			if ( theWreckCount < 15 ) {
				if ( theWreckCount < 5 ) return 0;
				else return 1;
			}
			else {
				if ( theWreckCount < 50 ) return 2;
				else return 3;
			}
		}
		
		public override void Main () {}
}
