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
		// The query sphere is 0.5 units wider than the push radius so that objects right at the
		// edge are still found.
		itsTestRadius = itsRadius + .5f;
	}

	public virtual void Update ()
	{
		Collider[] theColliders = null;
		Transform theTargetTransform = null;
		DamageDetector theDetector = null;
		float limitLength;
		Vector3 theVector3 = default(Vector3);
		theColliders = Physics.OverlapSphere (itsTransform.position, itsTestRadius);
		if (theColliders != null) {
			foreach (Collider theCollider in theColliders) {
				theTargetTransform = theCollider.transform;
				// Colliders under the portal's own root are skipped.
				if (theTargetTransform.root != itsRootTransform) {
					theDetector = theCollider.GetComponent<DamageDetector>();
					if ((bool)theDetector && theDetector.RefMainBody ()) {
						limitLength = (theTargetTransform.position - itsTransform.position).magnitude;
						if (limitLength < itsRadius) {
							// The push grows with how deep the object is inside, capped at 5, e.g.
							// radius 10, distance 7 gives 3 times itsForce.
							theVector3 = (theTargetTransform.position - itsTransform.position).normalized * Mathf.Clamp (itsRadius - limitLength, 0, 5) * itsForce;
							theDetector.HitForce (theVector3, DamageType.BLAST);
						}
					}
				}
			}
		}
	}
}
