/*
 * Fires a one-shot flame burst from a child emitter and pushes the parent back with recoil. Start
 * picks "FireEmitterP" when the owner is on layer 11 and "FireEmitterE" otherwise, and hands that
 * emitter's damage component the runtime level. TriggerOn starts FireSequence, which keeps
 * GetStatus true for 1.95 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ArmAshblasterAction	:	ArmamentAction {

		private	Transform					itsTransform;
		private	AudioSource				itsAudioSource;
		private	GameObject				itsEmitter;
		private	ParticleEmitterMotor			itsEmitterMotor;
		private	ThrustMotor					itsThrustMotor;

		private	bool						isFireActive;
		
		public override void Awake () {
			itsTransform = transform;
			itsAudioSource = audio;
			isFireActive = false;
		}
		
		public override void Start() {
			itsEmitter = itsTransform.Find((gameObject.layer != 11) ? "FireEmitterE" : "FireEmitterP").gameObject;
			itsEmitter.GetComponent<CompositeDamage>().SetPowerRate(GetRuntimeLevel());
			itsEmitterMotor = itsEmitter.GetComponent<ParticleEmitterMotor>();
			if (itsTransform.parent) itsThrustMotor = itsTransform.parent.GetComponent<ThrustMotor>();
			else itsThrustMotor = null;
		}
		
		public override void TriggerOn () {
			// The isFireActive guard ignores any press made while a burst is still running.
			if ( !isFireActive ) StartCoroutine( FireSequence() );
		}
		
		private IEnumerator FireSequence() {
			isFireActive = true;
			if (itsAudioSource) itsAudioSource.Play();
			itsEmitterMotor.StartCoroutine( itsEmitterMotor.ParticleFire(0) );
			// Recoil of magnitude 100 along the transform's down direction is applied once per
			// shot, and only when the parent carries a ThrustMotor.
			if (itsThrustMotor) itsThrustMotor.AddExternalForce( -itsTransform.up * 100 );
			yield return new WaitForSeconds(1.95f);
			isFireActive = false;
		}
		
		public override bool GetStatus () {
			return isFireActive;
		}
		
		public override int GetArmamentId () {
			return 43;
		}
		
		public override string GetDisplayName () {
			return "Ashblaster";
		}
		
		public override Vector4 GetActionRange () {
			return new Vector4( 40, 45, 0.9f, 2 );
		}
		
		/// <summary>
		/// For example, 20 wrecks is not below 50, 5 or 15, so it gives level 2; 500 or more gives
		/// level 5.
		/// </summary>
		public override int WreckToLevel ( int theWreckCount ) {
			if ( theWreckCount < 50 ) {
				if ( theWreckCount < 5 ) return 0;
				else if ( theWreckCount < 15 ) return 1;
				else return 2;
			}
			else {
				if ( theWreckCount < 150 ) return 3;
				else if ( theWreckCount < 500 ) return 4;
				else return 5;
			}
		}
		
		public override void Main () {}
}
