/*
 * From each start of emission until the last particle is gone, holds the emitter's world rotation
 * at its start value. It polls every 0.1 s while idle and every frame while active.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ParticleEmitterStabilizerA : MonoBehaviour {
	IEnumerator Start() {
		Transform theTransform;
		ParticleEmitter theEmitter;
		Quaternion theRotation;
		
		theTransform = transform;
		theEmitter = particleEmitter;
		theRotation = theTransform.rotation;
		
		while(true) {
			while(!theEmitter.emit) {
				yield return new WaitForSeconds(0.1f);
			}
			while(theEmitter.emit) {
				theTransform.rotation = theRotation;
				yield return 0;
			}
			// Keeps the lock after emit turns off, while particles remain.
			while(0 < theEmitter.particleCount) {
				theTransform.rotation = theRotation;
				yield return 0;
			}
		}
	}
}
