/*
 * Drives a shield orb attached to an owner. SetOwner links the orb, the next Update makes the
 * owner's damage detectors hand part of their damage to the orb, and later Updates pulse its
 * transparency until the owner is gone, then destroy it. itsPhase orders these steps: 0 before
 * SetOwner, 1 setup pending, 2 running and 3 destroyed. SetShieldLevel scales the orb's defences
 * from values read in Awake.
 */
using UnityEngine;

[System.Serializable]
public class ArmourorbController : MonoBehaviour {

	private Transform			itsTransform;
	private GameObject			itsOwner;
	private Transform 			itsOwnersParent;
	private Transform			itsBodyTransform;
	private Transform			itsSubBodyTransform;
	private Material			itsBodyMaterial;
	private DamageDetector		itsDamageDetector;
	private DamageDetector		itsSubDamageDetector;
	/// <summary>
	/// Base defences are read once, so SetShieldLevel always scales from them and repeated calls do
	/// not compound.
	/// </summary>
	private float				itsImpactDefence;
	private float				itsBlastDefence;
	private float				itsRadiusDefence;
	private float				itsThornRate;
	private int					itsPhase;

	public void Awake ()
	{
		itsTransform	= transform;
		itsBodyTransform		= itsTransform.Find ("ShieldOrb");
		itsSubBodyTransform		= itsBodyTransform.Find ("SubShield");
		itsBodyMaterial	= itsBodyTransform.renderer.material;
		itsDamageDetector  		= itsBodyTransform.GetComponent<DamageDetector> ();
		itsSubDamageDetector	= itsSubBodyTransform.GetComponent<DamageDetector> ();
		itsImpactDefence		= itsDamageDetector.itsImpactDefenceA;
		itsBlastDefence			= itsDamageDetector.itsBlastDefenceA;
		itsRadiusDefence		= itsDamageDetector.itsRadiusDefenceA;
		itsThornRate			= 1.0f;
		itsOwner = null;
		itsPhase = 0;

		// The two shield parts must not collide with each other.
		Physics.IgnoreCollision (itsBodyTransform.collider, itsSubBodyTransform.collider);
	}

	public void Update ()
	{
		DamageDetector[] itsDetectors;

		switch (itsPhase)
		{
		case 1:
			// Runs once, one frame after SetOwner, for every DamageDetector under the owner's
			// parent.
			itsDetectors = itsOwnersParent.GetComponentsInChildren<DamageDetector> ();
			if (itsDetectors != null)
				foreach (DamageDetector itsDetector in itsDetectors)
					itsDetector.SetScapegoat (itsDamageDetector, 0.6f);
			itsPhase = 2;
			break;

		case 2:
			// player end 
			if (itsOwner)
			{
				float itsAlpha;
				Color itsColor;
				
				// 31.416 is about 10π, giving 5 pulses a second with alpha between 0.901 and
				// 0.999.
				itsAlpha = 0.95f + Mathf.Sin (Time.time * 31.416f) * 0.049f;
				itsColor = itsBodyMaterial.color;
				itsColor.a = itsAlpha;
				itsBodyMaterial.color = itsColor;
			}
			else
			{
				// A destroyed owner reads as false here, and that ends the orb.
				itsPhase = 3;
				Destroy (gameObject);
			}
			break;
		}
	}

	public void SetOwner (GameObject theOwner)
	{
		Collider[] itsColliders;

		itsOwner = theOwner;
		itsOwnersParent = itsOwner.transform.parent;
		// A "DummyBody" parent is not hinged; the colliders of an "EnemyBody" parent also ignore
		// both shield parts.
		if (itsOwnersParent.tag != "DummyBody")
		{
			hingeJoint.connectedBody = itsOwnersParent.rigidbody;
			if (itsOwnersParent.tag == "EnemyBody")
			{
				itsColliders = itsOwnersParent.GetComponentsInChildren<Collider> ();
				if (itsColliders != null)
					foreach (Collider itsCollider in itsColliders)
					{
						Physics.IgnoreCollision (itsCollider, itsBodyTransform.collider);
						Physics.IgnoreCollision (itsCollider, itsSubBodyTransform.collider);
					}
			}
		}

		itsPhase = 1;
	}

	public void SetLayer (int theLayer)
	{
		// no change required
		if (theLayer == gameObject.layer) return;

		gameObject.layer = theLayer;
		itsBodyTransform.gameObject.layer = theLayer;
		itsSubBodyTransform.gameObject.layer = theLayer;
		itsTransform.Find ("EffectEmitter").gameObject.layer = theLayer;
	}

	public void SetShieldLevel (int theLevel, int theLuck)
	{
		float itsPowerRate;

		// For example, level 2 with luck 5 gives 2 × 1.4 = 2.8 times the base defences; level 0
		// gives zero defence.
		itsPowerRate = theLevel * (1.0f + theLuck * 0.08f);
		itsDamageDetector.itsImpactDefenceA = itsImpactDefence * itsPowerRate;
		itsDamageDetector.itsBlastDefenceA = itsBlastDefence * itsPowerRate;
		itsDamageDetector.itsRadiusDefenceA = itsRadiusDefence * itsPowerRate;
		itsSubDamageDetector.itsImpactDefenceA = itsImpactDefence * itsPowerRate;
		itsSubDamageDetector.itsBlastDefenceA = itsBlastDefence * itsPowerRate;
		itsSubDamageDetector.itsRadiusDefenceA = itsRadiusDefence * itsPowerRate;
		// Luck counts 1 percent per point here, against 8 percent for defence; level 2 with luck 5
		// gives 2.1.
		itsThornRate = theLevel * (1 + theLuck * 0.01f);
	}

	public float RefThornRate () { return itsThornRate; }

	public void LifeCritical ()
	{
		itsBodyMaterial.color = new Color (1.0f, 1.0f, 0.0f);
	}

	public void LifeEnding ()
	{
		// Clears the impact effect and stops emission, then turns the orb red.
		itsDamageDetector.itsImpactEffect = null;
		itsTransform.Find ("EffectEmitter").particleEmitter.emit = false;
		itsBodyMaterial.color = new Color (1.0f, 0.0f, 0.0f);
	}
}
