/*
 * A toggled field that, while on, pulls foreign objects within 30 units toward this transform each
 * frame. It pushes the user's parent the opposite way by the same force scaled by frame time.
 * TriggerOn flips the field on or off together with its sound and particles. TriggerOut only
 * switches it off and also clears the particles already emitted.
 */
using UnityEngine;

[System.Serializable]
public class ArmAttractorAction	:	ArmamentAction {

		public float						itsPower;
		
		private	Transform					itsTransform;
		private	AudioSource				itsAudioSource;
		private	GameObject				itsEmitter;
		private	ParticleEmitter			itsEmitterComponent;
		private	ThrustMotor					itsThrustMotor;

		private	bool						isPowerActive;
		
		public override void Awake () {
			itsTransform = transform;
			itsAudioSource = audio;
			isPowerActive = false;
		}
		
		public override void Start() {
			itsEmitter = itsTransform.Find("EffectEmitter").gameObject;
			itsEmitterComponent = itsEmitter.particleEmitter;
			itsThrustMotor = (!itsTransform.parent) ? null : (ThrustMotor)itsTransform.parent.GetComponent(typeof(ThrustMotor));
			// A panLevel of 0 makes the player's own attractor sound play without 3D positioning.
			if ( itsTransform.root.tag == "Player" ) itsAudioSource.panLevel = 0;
		}
		
		public override void Update () {
			Collider[] theAllTargets = null;
			Transform myRoot = null;
			DamageDetector theDamageDetector = null;
			Vector3 theDirection;
			if ( isPowerActive ) {
				theAllTargets = Physics.OverlapSphere( itsTransform.position, 30 );
				if ( theAllTargets != null ) {
					myRoot = itsTransform.root;
					foreach( Collider theTarget in theAllTargets ) {
						// Colliders under the user's own root are skipped, so the field never
						// pulls its carrier.
						if ( theTarget.transform.root != myRoot ) {
							theDamageDetector = (DamageDetector)theTarget.GetComponent(typeof(DamageDetector));
							// Only colliders whose DamageDetector reports a main body are pulled.
							if ( theDamageDetector && theDamageDetector.RefMainBody() ) {
								// The vector is normalized before scaling, so pull strength is
								// itsPower at any distance; a target directly below this transform
								// gets a force pointing straight up.
								theDirection = (itsTransform.position - theTarget.transform.position).normalized * itsPower;
								theDamageDetector.HitForce( theDirection, 1 );
								// dampering the user parent
								if (itsThrustMotor) itsThrustMotor.AddExternalForce( -theDirection * Time.deltaTime );
							}
						}
					}
				}
			}
		}
		
		public override void TriggerOn () {
			// Each press switches the state, so one press starts the field and the next stops it.
			if ( isPowerActive ) {
				isPowerActive = false;
				itsAudioSource.Stop();
				itsEmitterComponent.emit = false;
			}
			else {
				isPowerActive = true;
				itsAudioSource.Play();
				itsEmitterComponent.emit = true;
			}
		}
		
		public override void TriggerOut () {
			if ( isPowerActive ) {
				isPowerActive = false;
				itsAudioSource.Stop();
				itsEmitterComponent.emit = false;
				itsEmitterComponent.ClearParticles();
			}
		}
		
		public override bool GetStatus () {
			return isPowerActive;
		}
		
		public override int GetArmamentId () {
			return 60;
		}
		
		public override string GetDisplayName () {
			return "Attractor";
		}
		
		public override bool GetOffsetMode () {
			return false;
		}
		
		public override Vector4 GetActionRange () {
			return new Vector4( 30, 180, 0, -1 );
		}
		
		/// <summary>
		/// Zero to four wrecks give level 0, and five or more give level 1.
		/// </summary>
		public override int WreckToLevel ( int theWreckCount ) {
			if ( theWreckCount < 5 ) return 0;
			else return 1;
		}
		
		public override void Main () {}
}
