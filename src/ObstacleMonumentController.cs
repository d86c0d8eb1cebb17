using System;
using UnityEngine;

using Object = UnityEngine.Object;

[Serializable]
public class ObstacleMonumentController : MonoBehaviour
{
	private Transform itsTransform;
	private ThrustMotor itsThrustMotor;
	private Light itsSubLight;
	private Transform itsTarget;
	private Vector3 itsAnchorPoint;
	private bool isInSight;

	public virtual void Awake ()
	{
		itsTransform = transform;
		itsThrustMotor = GetComponent (typeof(ThrustMotor)) as ThrustMotor;
		itsSubLight = (itsTransform.Find ("BlipPlane").Find ("SubLight") as Transform).light;
		itsAnchorPoint = itsTransform.position;
		isInSight = false;
	}

	public virtual void Start ()
	{
		GameObject thePlayer = null;
		thePlayer = GameObject.FindWithTag ("Player");
		itsTarget = !thePlayer ? ((Transform)null) : thePlayer.transform;
	}

	public virtual void Update ()
	{
		Vector2 theDeltaVector2 = default(Vector2);
		Vector2 theAnchorVector2 = default(Vector2);
		itsThrustMotor.SetThrust (0);
		if (itsTarget) {
			theDeltaVector2 = (Vector2)(itsTarget.position - itsTransform.position);
			// Sight turns on inside 70 units and off beyond 80; the gap keeps the light from
			// flickering near the edge.
			if (isInSight) {
				itsThrustMotor.SetRotate (1);
				if (80 < theDeltaVector2.magnitude) {
					isInSight = false;
					itsSubLight.enabled = false;
				}
			}else{
				itsThrustMotor.SetRotate (0);
				if (70 > theDeltaVector2.magnitude) {
					isInSight = true;
					itsSubLight.enabled = true;
				}
			}
		}else{
			itsThrustMotor.SetRotate (0);
		}
		theAnchorVector2 = (Vector2)(itsAnchorPoint - itsTransform.position);
		// Inside 0.1 units no push is applied, so the obstacle does not jitter around its anchor.
		if (!(.1f >= theAnchorVector2.magnitude)) {
			itsThrustMotor.AddExternalForce (theAnchorVector2.normalized * 5);
		}
	}
}
