/*
 * Pushes nearby bodies outward every frame. It gathers colliders within itsRadius plus 0.5 and
 * ignores those under its own root. Each DamageDetector that reports a main body and whose
 * transform lies within itsRadius receives a BLAST force pointing away from the centre.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;

[Serializable]
public class PortalDriver : MonoBehaviour
{
	public float itsRadius;
	public float itsForce;
	private Transform itsTransform;
	private Transform itsRootTransform;
	private float itsTestRadius;
	
	public virtual void Start ()
	{
		itsTransform = transform;
		itsRootTransform = itsTransform.root;
		itsTestRadius = itsRadius + .5f;
	}

	public virtual void Update ()
	{
		Collider[] theColliders;
		Transform theTargetTransform;
		DamageDetector theDetector;
		float theDistance;
		Vector3 theForce;
		theColliders = Physics.OverlapSphere (itsTransform.position, itsTestRadius);
		if (theColliders != null) {
			foreach (Collider theCollider in theColliders) {
				theTargetTransform = theCollider.transform;
				if (theTargetTransform.root != itsRootTransform) {
					theDetector = theCollider.GetComponent<DamageDetector>();
					if (theDetector && theDetector.RefMainBody ()) {
						// Distance is taken to the collider's transform position, not its surface,
						// so an overlapping collider can still be skipped.
						theDistance = (theTargetTransform.position - itsTransform.position).magnitude;
						if (theDistance < itsRadius) {
							// The strength grows with depth inside the radius, capped at 5. With
							// radius 10 and force 2, a body at distance 8 gets 4, and one at
							// distance 3 gets 5 × 2 = 10.
							theForce = (theTargetTransform.position - itsTransform.position).normalized * Mathf.Clamp (itsRadius - theDistance, 0, 5) * itsForce;
							theDetector.HitForce (theForce, DamageType.BLAST);
						}
					}
				}
			}
		}
	}
}
