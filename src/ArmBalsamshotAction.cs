/*
 * Makes one particle emitter per mesh of the user's body, so a burst traces the shape of the whole
 * body. It fires all of them whenever an impact arrives while armed. TriggerOn toggles the armed
 * state, and TriggerOut only disarms. ImpactOccurred starts FireSequence, in which isFireBusy
 * allows at most one burst per 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ArmBalsamshotAction	:	ArmamentAction {

		private	Transform					itsTransform;
		private	AudioSource				itsAudioSource;
		private	GameObject[]				itsEmitters;
		private	ParticleEmitter[]			itsEmitterComponents;

		private	bool						isFireActive;
		private	bool						isFireBusy;
		
		public override void Awake () {
			itsTransform = transform;			
			itsAudioSource = audio;
			isFireActive = false;
			isFireBusy = false;
		}
		
		public override void Start() {
			ThrustMotor theParentThrustMotor = null;
			GameObject theEmitter = null;
			MeshFilter[] theMeshFilters = null;
			int theMeshCount = 0;
			int index = 0;
			// Start needs a parent transform: it reads that parent's components before it checks
			// anything else.
			theParentThrustMotor = itsTransform.parent.GetComponent<ThrustMotor>();
			// With a ThrustMotor on the parent, every MeshFilter under its body is used; otherwise
			// only the parent's own single MeshFilter is used.
			if ( theParentThrustMotor )
				theMeshFilters = theParentThrustMotor.itsBody.GetComponentsInChildren<MeshFilter>();
			else {
				theMeshFilters = new MeshFilter[1];
				theMeshFilters[0] = itsTransform.parent.GetComponent<MeshFilter>();
			}
			theMeshCount = theMeshFilters.Length;	
			// With no meshes, no clones are made and the emitter arrays stay unassigned.
			if ( 0 < theMeshCount ) {
				theEmitter = itsTransform.Find("FireEmitter").gameObject;
				theEmitter.GetComponent<BalsamshotDamage>().SetPowerRate(GetRuntimeLevel());
				itsEmitters = new GameObject[theMeshCount];
				itsEmitterComponents = new ParticleEmitter[theMeshCount];
				for( index = 0; index < theMeshCount; index++ ) {
					// Each clone is placed at this transform and parented to it. Its mesh is
					// replaced with the body mesh of the same index, so clone i emits from mesh i.
					itsEmitters[index] = (GameObject)Instantiate(theEmitter, itsTransform.position, itsTransform.rotation);
					itsEmitters[index].transform.parent = itsTransform;
					itsEmitters[index].GetComponent<MeshFilter>().mesh = theMeshFilters[index].mesh;
					itsEmitterComponents[index] = itsEmitters[index].particleEmitter;
				}
			}
		}
	
		public override void TriggerOn () {
			// A plain toggle: each press flips between armed and disarmed.
			if ( isFireActive ) isFireActive = false;
			else isFireActive = true;
		}
		
		public override void TriggerOut () {
			if ( isFireActive ) isFireActive = false;
		}
		
		public override void ImpactOccurred() {
			if ( isFireActive ) StartCoroutine( FireSequence() );
		}

		private IEnumerator FireSequence() {
			// The busy test is inside the coroutine, so an impact during the 0.2-second window
			// starts a coroutine that ends at once without emitting.
			if ( !isFireBusy ) {
				isFireBusy = true;
				itsAudioSource.Play();
				foreach( ParticleEmitter theEmitterComponent in itsEmitterComponents ) theEmitterComponent.Emit();
				yield return new WaitForSeconds(0.2f);
				isFireBusy = false;
			}
		}

		public override bool GetStatus () {
			return isFireActive;
		}
		
		public override int GetArmamentId () {
			return 89;
		}
		
		public override string GetDisplayName () {
			return "Balsamshot";
		}
		
		public override bool GetOffsetMode () {
			return false;
		}
		
		public override Vector4 GetActionRange () {
			return new Vector4( 10, 180, 0, -1 );
		}

		public override int WreckToLevel ( int theWreckCount ) {
			// For example, 120 wrecks is not below 50 but is below 150, so it gives level 3.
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
