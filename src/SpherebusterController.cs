/*
 * Fires one spherical blast. Start waits 0.05 s, collects targets within 18 units, and then
 * applies every stored hit each frame for 0.05 s while stepping the texture offset through three
 * frames, destroying itself about 0.2 s after starting. Colliders in this object's own hierarchy
 * take a small fixed self damage. Others take power falling off with the cube of the sphere-cast
 * hit distance, directed away from the blast point. SetShellLevel must run before the first wait
 * ends, because FireAction reads the power values once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpherebusterController : MonoBehaviour {
	public float itsPower = 0.0f;
	
	private Material itsMaterial = null;
	private GameObject itsEffectEmitter = null;
	
	private DamageDetector[] itsHitTargets = null;
	private Vector2[] itsHitDamage = null;
	private int itsHitCount = 0;
	private int itsHitMask = 0;
	
	private int itsPowerRate = 0;
	private float itsLuckShift = 0;
	private float itsActualPower = 0;
	/// <summary>
	/// One percent of base power; SetShellLevel divides it by the luck shift, so more luck means
	/// less self damage.
	/// </summary>
	private float itsSelfDamage = 0;
	private bool isBeamActive = false;
	
	void Awake() {
		itsHitCount = 0;
		itsPowerRate = 1;
		itsLuckShift = 1;
		itsActualPower = itsPower;
		itsSelfDamage = itsPower * 0.01f;
		isBeamActive = false;
	}

	IEnumerator Start() {
		itsMaterial = transform.Find("Spherebuster").renderer.material;
		itsEffectEmitter = transform.Find("EffectEmitter").gameObject;
		// The sphere-cast layer mask depends on whether this object sits on layer 11.
		itsHitMask = (gameObject.layer != 11 ? 63488 : 59392);
		
		yield return new WaitForSeconds(0.05f);
		
		FireAction();
		
		isBeamActive = true;
		itsMaterial.mainTextureOffset = new Vector2(0.30f, 0);
		
		yield return new WaitForSeconds(0.05f);

		isBeamActive = false;
		itsMaterial.mainTextureOffset = new Vector2(0.55f, 0);
		
		yield return new WaitForSeconds(0.05f);

		itsMaterial.mainTextureOffset = new Vector2(0.80f, 0);
		
		yield return new WaitForSeconds(0.05f);
		
		Destroy(gameObject);
	}
	
	void Update() {
		int i;
		
		// Stored hits repeat every frame while the beam is active, so the total applied depends on
		// how many frames fall in that 0.05 s.
		if(isBeamActive && 0 < itsHitCount) {
			for(i = 0; i < itsHitCount; i++) {
				itsHitTargets[i].HitRadius(itsHitDamage[i], 20, true);
			}
		}
	}

	void FireAction() {
		Transform theTransform;
		Transform theRootTransform;
		Collider[] theColliders;
		Vector3 theFirePoint;
		float theDistance;
		RaycastHit[] theRaycastHits;
		float theRealHitPower;
		DamageDetector theDamageDetector;
		
		theTransform = transform;
		theRootTransform = theTransform.root;
		theColliders = Physics.OverlapSphere(theTransform.position, 18);
		
		if(theColliders != null) {
			// Each collider adds at most one entry, so arrays sized to the overlap count always
			// hold itsHitCount.
			itsHitTargets = new DamageDetector[theColliders.Length];
			itsHitDamage = new Vector2[theColliders.Length];
			
			theFirePoint = theTransform.position;
			
			foreach(Collider theCollider in theColliders) {
				if(theCollider.transform.root == theRootTransform) {
					theDamageDetector = (DamageDetector)theCollider.GetComponent(typeof(DamageDetector));
					if(theDamageDetector) {
						theRealHitPower = itsSelfDamage;
						itsHitTargets[itsHitCount] = theDamageDetector;
						// Self hits are stored as (0, self damage) and carry no direction.
						itsHitDamage[itsHitCount] = new Vector2(0, theRealHitPower);
						itsHitCount++;
					}
				} else {
					theDistance = (theCollider.ClosestPointOnBounds(theFirePoint) - theFirePoint).magnitude;
					if(theDistance < 18) {
						// Casts a radius-1 sphere toward the collider's bounds centre and uses
						// only the first hit that belongs to that collider.
						theRaycastHits = Physics.SphereCastAll(theFirePoint, 1, (theCollider.bounds.center - theFirePoint), 18, itsHitMask);
						foreach(RaycastHit theRaycastHit in theRaycastHits) {
							if(theRaycastHit.collider == theCollider) {
								// The falloff is 1 - (d/18)^3: at d = 9 the factor is 0.875, and
								// at d = 18 it is 0, so the check below drops that hit.
								theRealHitPower = (1 - Mathf.Pow((theRaycastHit.point - theFirePoint).magnitude / 18, 3)) * itsActualPower;
								if(0 < theRealHitPower) {
									theDamageDetector = (DamageDetector)theCollider.GetComponent(typeof(DamageDetector));
									if(theDamageDetector) {
										itsHitTargets[itsHitCount] = theDamageDetector;
										// The Vector3 converts to a Vector2 by keeping x and y and
										// dropping z.
										itsHitDamage[itsHitCount] = theRealHitPower * (theCollider.transform.position - theFirePoint).normalized;
										itsHitCount++;
										((GameObject)(Instantiate(itsEffectEmitter, theRaycastHit.point, Quaternion.identity))).particleEmitter.emit = true;
									}
								}
								break;
							}
						}
					}
				}
			}
		}
	}
	
	public void SetShellLevel(int theLevel, int theLuck) {
		itsPowerRate = theLevel;
		itsLuckShift = 1 + (theLuck * 0.01f);
		itsActualPower = itsPower * itsPowerRate * itsLuckShift;
		// With power 100, level 2 and luck 10, the actual power is 100 * 2 * 1.1 = 220 and self
		// damage is 100 * 2 / 1.1 * 0.01 ≈ 1.82.
		itsSelfDamage = itsPower * itsPowerRate / itsLuckShift * 0.01f;
	}
}
