/*
 * Ties a shield orb to an owner. SetOwner hinges the orb to the owner's parent body unless that
 * parent is tagged DummyBody, and for EnemyBody parents it stops the orb's two colliders from
 * touching the parent's colliders. Update then steps through phases: first every DamageDetector
 * under the owner's parent is told to pass hits to the orb's detector, then the orb flickers until
 * the owner is gone and it destroys itself. SetShieldLevel scales defences from the base values
 * cached in Awake.
 */
using UnityEngine;

[System.Serializable]
public class ShieldorbController : MonoBehaviour {
	private Transform itsTransform = null;
	private GameObject itsOwner = null;
	private Transform itsOwnersParent = null;
	private Transform itsBodyTransform = null;
	private Transform itsSubBodyTransform = null;
	private Material itsBodyMaterial = null;
	private DamageDetector itsDamageDetector = null;
	private DamageDetector itsSubDamageDetector = null;
	private float itsImpactDefence = 0;
	private float itsBlastDefence = 0;
	private float itsRadiusDefence = 0;
	
	/// <summary>
	/// 0 = waiting for SetOwner, 1 = scapegoat links pending, 2 = running, 3 = destroyed.
	/// </summary>
	private int itsPhase = 0;
	
	void Awake() {
		itsTransform = transform;
		itsBodyTransform = itsTransform.Find("ShieldOrb");
		itsSubBodyTransform = itsBodyTransform.Find("SubShield");
		itsBodyMaterial = itsBodyTransform.renderer.material;
		itsDamageDetector = itsBodyTransform.GetComponent<DamageDetector>();
		itsSubDamageDetector = itsSubBodyTransform.GetComponent<DamageDetector>();
		// Base defences are cached once, so repeated SetShieldLevel calls scale from them and not
		// from already scaled values.
		itsImpactDefence = itsDamageDetector.itsImpactDefenceA;
		itsBlastDefence = itsDamageDetector.itsBlastDefenceA;
		itsRadiusDefence = itsDamageDetector.itsRadiusDefenceA;
		itsOwner = null;
		itsPhase = 0;
		// The main shield and the sub shield never collide with each other.
		Physics.IgnoreCollision(itsBodyTransform.collider, itsSubBodyTransform.collider);
	}
	
	void Update() {
		DamageDetector[] theDamageDetectors;
		Color theColor;
		
		switch(itsPhase) {
			case 2:
				// Unity's object test turns false once the owner is destroyed, which ends the orb
				// too.
				if(itsOwner) {
					theColor = itsBodyMaterial.color;
					// Alpha swings between 0.901 and 0.999, and 31.416 rad/s gives a period of
					// about 0.2 s.
					theColor.a = 0.95f + (Mathf.Sin(Time.time * 31.416f) * 0.049f);
					itsBodyMaterial.color = theColor;
				} else {
					itsPhase = 3;
					Destroy(gameObject);
				}
			break;
			case 1:
				// Linking is done here and not in SetOwner, so it happens once, on the first frame
				// after SetOwner.
				theDamageDetectors = itsOwnersParent.GetComponentsInChildren<DamageDetector>();
				if(theDamageDetectors != null) {
					foreach(DamageDetector theDetector in theDamageDetectors) {
						theDetector.SetScapegoat(itsDamageDetector, 1);
					}
				}
				itsPhase = 2;
			break;
		}
	}
	
	public void SetOwner(GameObject theOwner) {
		Collider[] theColliders;
		
		itsOwner = theOwner;
		// The owner must have a parent, or the tag check below throws.
		itsOwnersParent = itsOwner.transform.parent;
		
		if(itsOwnersParent.tag != "DummyBody") {
			hingeJoint.connectedBody = itsOwnersParent.rigidbody;
			
			if(itsOwnersParent.tag == "EnemyBody") {
				theColliders = itsOwnersParent.GetComponentsInChildren<Collider>();
				if(theColliders != null) {
					foreach(Collider theCollider in theColliders) {
						Physics.IgnoreCollision(theCollider, itsBodyTransform.collider);
						Physics.IgnoreCollision(theCollider, itsSubBodyTransform.collider);
					}
				}
			}
		}
		
		itsPhase = 1;
	}
	
	public void SetLayer(int theLayer) {
		if(theLayer != gameObject.layer) {
			gameObject.layer = theLayer;
			itsBodyTransform.gameObject.layer = theLayer;
			itsSubBodyTransform.gameObject.layer = theLayer;
		}
	}
	
	public void SetShieldLevel(int theLevel, int theLuck) {
		float theDefenceRate;
		
		// Level 2 with luck 4 gives 2 * (1 + 0.2) = 2.4. Level 0 gives zero defence.
		theDefenceRate = theLevel * (1 + (theLuck * 0.05f));
		
		itsDamageDetector.itsImpactDefenceA = itsImpactDefence * theDefenceRate;
		itsDamageDetector.itsBlastDefenceA = itsBlastDefence * theDefenceRate;
		itsDamageDetector.itsRadiusDefenceA = itsRadiusDefence * theDefenceRate;
		itsSubDamageDetector.itsImpactDefenceA = itsImpactDefence * theDefenceRate;
		itsSubDamageDetector.itsBlastDefenceA = itsBlastDefence * theDefenceRate;
		itsSubDamageDetector.itsRadiusDefenceA = itsRadiusDefence * theDefenceRate;
	}
	
	public void LifeCritical() {
		itsBodyMaterial.color = new Color(1, 1, 0);
	}
	
	public void LifeEnding() {
		itsBodyMaterial.color = new Color(1, 0, 0);
	}
}
