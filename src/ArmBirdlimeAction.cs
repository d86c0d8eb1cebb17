/*
 * A toggled field that, while on, adds drag and angular drag every frame to each foreign vehicle
 * within 10 units. A vehicle counts when the root of a collider in range carries a ThrustMotor.
 * TriggerOn flips the field and its plane effect on or off. TriggerOut only switches them off.
 */
using UnityEngine;

[System.Serializable]
public class ArmBirdlimeAction	:	ArmamentAction {

		public float						itsBirdlimeFriction;
		public float						itsBirdlimeFrictionA;

		private	Transform					itsTransform;
		private GameObject				itsEffect;
		private	EffectAnimator				itsEffectAnimator;

		private	bool						isPowerActive;
		
		public override void Awake () {
			itsTransform = transform;
			isPowerActive = false;
		}
		
		public override void Start() {
			itsEffect = itsTransform.Find("EffectPlane").gameObject;
			itsEffectAnimator = (EffectAnimator)itsEffect.GetComponent(typeof(EffectAnimator));
		}
		
		public override void Update () {
			Collider[] theAllTargets = null;
			Transform myRoot = null;
			ThrustMotor theTargetThrustMotor = null;
			ThrustMotor[] theThrustMotors = null;
			int theTargetCount = 0;
			bool sameObject = false;
			if ( isPowerActive ) {
				theAllTargets = Physics.OverlapSphere( itsTransform.position, 10 );
				if ( theAllTargets != null ) {
					myRoot = itsTransform.root;
					// There can be no more distinct motors than colliders found, so the buffer is
					// sized to the collider count; theTargetCount marks the next free slot.
					theThrustMotors = new ThrustMotor[theAllTargets.Length];
					theTargetCount = 0;
					foreach( Collider theTarget in theAllTargets ) {
						// Colliders under the user's own root are skipped.
						if ( theTarget.transform.root != myRoot ) {
							theTargetThrustMotor = (ThrustMotor)theTarget.transform.root.GetComponent(typeof(ThrustMotor));
							if ( theTargetThrustMotor ) {
								sameObject = false;
								// This scan removes duplicates: a vehicle with three colliders in
								// range gets both frictions added once per Update, not three
								// times. Empty slots are null and never match a found motor.
								foreach( ThrustMotor theThrustMotor in theThrustMotors ) {
									if ( theThrustMotor == theTargetThrustMotor ) {
										sameObject = true;
										break;
									}
								}
								if ( !sameObject ) {
									theTargetThrustMotor.AddExternalDragAdd( itsBirdlimeFriction );
									theTargetThrustMotor.AddExternalAdragAdd( itsBirdlimeFrictionA );
									theThrustMotors[theTargetCount] = theTargetThrustMotor;
									theTargetCount += 1;
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Each press switches the field, starting or stopping the plane effect with it.
		/// </summary>
		public override void TriggerOn () {
			if ( isPowerActive ) {
				isPowerActive = false;
				itsEffectAnimator.StopEffect();
			}
			else {
				isPowerActive = true;
				itsEffectAnimator.StartEffect();
			}
		}
		
		public override void TriggerOut () {
			if ( isPowerActive ) {
				isPowerActive = false;
				itsEffectAnimator.StopEffect();
			}
		}
		
		public override bool GetStatus () {
			return isPowerActive;
		}
		
		public override int GetArmamentId () {
			return 95;
		}
		
		public override string GetDisplayName () {
			return "Birdlime";
		}
		
		public override bool GetOffsetMode () {
			return false;
		}
		
		public override Vector4 GetActionRange () {
			return new Vector4( 10, 180, 0, -1 );
		}
		
		public override int WreckToLevel ( int theWreckCount ) {
			// Zero to four wrecks give level 0, and five or more give level 1.
			if ( theWreckCount < 5 ) return 0;
			else return 1;
		}
		
		public override void Main () {}
}
