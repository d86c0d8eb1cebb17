/*
 * Turns this object about Z to follow the target's downward axis projected onto XY.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;

[Serializable]
public class RaderGuideMotor : MonoBehaviour
{
	public GameObject itsTarget;
	private Transform itsTransform;
	private Transform itsTargetTransform;

	public virtual void Awake ()
	{
		itsTransform = transform;
	}

	public virtual void Start ()
	{
		// itsTarget has to be assigned before Start, since its transform is read here without a
		// check.
		itsTargetTransform = itsTarget.transform;
	}

	public virtual void Update ()
	{
		Vector3 theRadarVector;
		if (itsTargetTransform) {
			theRadarVector = -itsTargetTransform.up;
			// When that axis points mostly along Z (|z| ≥ 0.9), its XY part is short, so the last
			// angle is kept instead of recomputed.
			if (!(Mathf.Abs (theRadarVector.z) >= .9f)) {
				itsTransform.localEulerAngles = new Vector3 (0, 0, Vector2.Angle (theRadarVector, -Vector2.up) * Mathf.Sign (theRadarVector.x));
			}
		}
	}
}
