/*
 * Applies thorn damage to whatever this part of a shield orb touches, scaled by the controller's
 * thorn rate.
 */
using UnityEngine;

[System.Serializable]
public class ArmourorbDamage : MonoBehaviour {

	public float	itsPower;


	public void SetImpactTarget (GameObject theTarget)
	{
		DamageDetector itsDamageDetector;
		Transform itsTransform;
		float itsForce;

		itsDamageDetector = theTarget.GetComponent<DamageDetector> ();
		if (itsDamageDetector)
		{
			itsTransform = transform;
			// The controller is expected two levels up; the push points from this object to the
			// target.
			itsForce = itsPower * (itsTransform.parent.parent.GetComponent <ArmourorbController> ()).RefThornRate ();
			itsDamageDetector.HitRadius (itsForce * (theTarget.transform.position
							- itsTransform.position).normalized, 0, false);
		}
	}
}
