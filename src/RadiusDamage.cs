/*
 * When a particle hits an object that has a DamageDetector, sends it radius damage pointing from
 * this emitter toward the target, scaled by base power, power rate and luck.
 */
using UnityEngine;

[System.Serializable]
public class RadiusDamage : MonoBehaviour {
	public float itsPower = 0.0f;
	public bool isPiercing = false;
	
	private Transform itsTransform = null;
	private float itsPowerRate = 0;
	private float itsLuckShift = 0;
	private float itsActualPower = 0;
	
	void Awake() {
		itsTransform = transform;
		itsPowerRate = 1;
		itsLuckShift = 1;
		// Both multipliers start at 1, so the actual power equals the base power until a setter
		// runs.
		itsActualPower = itsPower;
	}
	
	void OnParticleCollision(GameObject theTarget) {
		DamageDetector theDamageDetector;
		
		theDamageDetector = (DamageDetector)theTarget.GetComponent(typeof(DamageDetector));
		if(theDamageDetector) {
			theDamageDetector.HitRadius(itsActualPower * (theTarget.transform.position - itsTransform.position).normalized, 0, isPiercing);
		}
	}
	
	public void SetPowerRate(float theValue) {
		// The rate is clamped to 0.5..10. With power 10, rate 2 and luck 5, the actual power is 10
		// * 2 * 1.05 = 21.
		itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10);
		itsActualPower = itsPower * itsPowerRate * itsLuckShift;
	}
	
	public void SetLuckLevel(int theLevel) {
		itsLuckShift = 1 + (theLevel * 0.01f);
		itsActualPower = itsPower * itsPowerRate * itsLuckShift;
	}
}
