/*
 * Each frame while the emitter has live particles, resets its world rotation to the value it had
 * at Awake.
 */
using UnityEngine;

[System.Serializable]
public class ParticleEmitterStabilizerB : MonoBehaviour {
	private Transform itsTransform = null;
	private ParticleEmitter itsEmitter = null;
	private Quaternion itsRotation = new Quaternion();
	
	void Awake() {
		itsTransform = transform;
		itsEmitter = particleEmitter;
		itsRotation = itsTransform.rotation;
	}
	
	void Update() {
		if(0 < itsEmitter.particleCount) {
			itsTransform.rotation = itsRotation;
		}
	}
}
