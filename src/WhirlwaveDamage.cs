/*
 * When this object's particles hit a target with a DamageDetector, pushes it outward from this
 * object and spins it. The push uses itsRadiusPower scaled by the power rate and luck; the torque
 * is applied unscaled.
 */
using UnityEngine;

[System.Serializable]
public class WhirlwaveDamage : MonoBehaviour {
	public float itsRadiusPower;
	public float itsTorquePower;

	private Transform itsTransform;
	private float itsPowerRate;
	private float itsLuckShift;
	private float itsActualPower;

	public virtual void Awake() {
		itsTransform = transform;
		itsPowerRate = 1;
		itsLuckShift = 1;
		itsActualPower = itsRadiusPower;
	}

	public virtual void OnParticleCollision(GameObject theTarget) {
		DamageDetector myDetector;
		myDetector = theTarget.GetComponent<DamageDetector>();
		if(myDetector) {
			myDetector.HitRadius(itsActualPower * (theTarget.transform.position - itsTransform.position).normalized,0,false);
			myDetector.HitTorque(itsTorquePower,0);
		}
	}

	public virtual void SetPowerRate(float theValue) {
		// The rate is clamped to 0.5..10, so 20 becomes 10; with luck level 5 the push is then
		// itsRadiusPower*10*1.05.
		itsPowerRate = Mathf.Clamp(theValue,0.5f,10);
		itsActualPower = itsRadiusPower * itsPowerRate * itsLuckShift;
	}

	public virtual void SetLuckLevel(int theLevel) {
		itsLuckShift = 1 + theLevel * 0.01f;
		itsActualPower = itsRadiusPower * itsPowerRate * itsLuckShift;
	}

	public virtual void Main() {
	}
}
