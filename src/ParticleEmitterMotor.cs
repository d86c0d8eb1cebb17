/*
 * Runs short timed particle windows during which Update rewrites the emitter's world rotation
 * every frame, so emission does not follow parent movement. ParticleFire and ParticleStart are
 * coroutines that open such a window, and a call made while one is open does nothing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ParticleEmitterMotor : MonoBehaviour {
	public float itsHoldTime = 0.0f;
	private Transform itsTransform = null;
	private ParticleEmitter itsParticleEmitter = null;
	private bool isActive = false;
	private Quaternion itsInitialRotation = new Quaternion();
	private Quaternion itsStartRotation = new Quaternion();
	private float itsActualHoldTime = 0;
	
	void Awake() {
		itsTransform = transform;
		itsParticleEmitter = particleEmitter;
		itsInitialRotation = itsTransform.localRotation;
		isActive = false;
		// The burst wait subtracts the 0.05 s emission pulse, with a 0.1 s floor: a hold of 0.5
		// gives 0.45, and 0.1 gives 0.1.
		itsActualHoldTime = Mathf.Max(itsHoldTime - 0.05f, 0.1f);
	}
	
	void Update() {
		if(isActive) {
			itsTransform.rotation = itsStartRotation;
		}
	}
	
	public void SetRotation(float theAngle) {
		itsTransform.localRotation = Quaternion.Euler(0, 0, theAngle);
		itsInitialRotation = itsTransform.localRotation;
	}
	
	public IEnumerator ParticleFire(float theOffset) {
		if(!isActive) {
			itsTransform.localRotation = itsInitialRotation;
			// A nonzero offset replaces the initial rotation for this burst only, because the next
			// call resets from itsInitialRotation.
			if(theOffset != 0) {
				itsTransform.localRotation = Quaternion.Euler(0, 0, theOffset);
			}
			itsStartRotation = itsTransform.rotation;
			isActive = true;
			itsParticleEmitter.emit = true;
			yield return new WaitForSeconds(0.05f);
			itsParticleEmitter.emit = false;
			yield return new WaitForSeconds(itsActualHoldTime);
			isActive = false;
		}
	}
	
	public IEnumerator ParticleStart() {
		if(!isActive) {
			itsTransform.localRotation = itsInitialRotation;
			itsStartRotation = itsTransform.rotation;
			isActive = true;
			yield return new WaitForSeconds(itsHoldTime);
			isActive = false;
		}
	}
}
