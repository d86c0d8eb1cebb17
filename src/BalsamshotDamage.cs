/*
 * Turns particle collisions into damage on anything with a DamageDetector outside this object's
 * own hierarchy, with power scaled by level and luck.
 */
using UnityEngine;

[System.Serializable]
public class BalsamshotDamage : MonoBehaviour {

	public float itsPower;

    // private vars
    Transform itsTransform;
	Transform itsRoot;
	float	itsPowerRate;
	float	itsLuckShift;
	float	itsActualPower;

	public void Awake ()
	{
		itsTransform = transform;
		itsPowerRate = 1.0f;
		itsLuckShift = 1.0f;
		// Power stays at the base value until SetPowerRate or SetLuckLevel is called.
		itsActualPower = this.itsPower;
	}

	public void Start ()
	{
		itsRoot = itsTransform.root;
	}

    public void OnParticleCollision(GameObject theTarget)
    {
		DamageDetector itsDamageDetector;
		Transform itsTarget;

		itsDamageDetector = theTarget.GetComponent<DamageDetector> ();
		if (itsDamageDetector)
		{
			// Targets that share this object's root are skipped, so the shooter's own body takes
			// no damage.
			itsTarget = theTarget.transform;
			// self damage blocked
			if (itsTarget.root != itsRoot)
				itsDamageDetector.HitRadius (itsActualPower * (itsTarget.position - itsTransform.position).normalized, 0, false);
		}
	}

	public void SetPowerRate (float theValue)
	{
		// The level is clamped to 0.5..10 and luck adds 1 percent per level; base 8, level 2 and
		// luck 3 give 16.48.
		itsPowerRate = Mathf.Clamp (theValue, 0.5f, 10.0f);
		itsActualPower = itsPower * itsPowerRate * itsLuckShift;
	}

	public void SetLuckLevel (int theLevel)
	{
		itsLuckShift = 1.0f + (theLevel * 0.01f);
		itsActualPower = itsPower * itsPowerRate * itsLuckShift;
	}
}
