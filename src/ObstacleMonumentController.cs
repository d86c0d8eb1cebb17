/*
 * Holds an obstacle near its spawn point and spins it while the player is close. Thrust is zeroed
 * every frame. The object enters sight below 70 units and leaves it above 80, and while in sight
 * it rotates and shows its SubLight. Every frame it is also pushed back toward its anchor with
 * force 5 once it drifts more than 0.1 units away.
 */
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
		itsSubLight = itsTransform.Find ("BlipPlane").Find ("SubLight").light;
		itsAnchorPoint = itsTransform.position;
		isInSight = false;
	}

	public virtual void Start ()
	{
		GameObject thePlayer;
		thePlayer = GameObject.FindWithTag ("Player");
		// The player is looked up once; without a "Player"-tagged object it never rotates.
		itsTarget = !thePlayer ? null : thePlayer.transform;
	}

	public virtual void Update ()
	{
		Vector2 theTargetOffset;
		Vector2 theAnchorOffset;
		itsThrustMotor.SetThrust (0);
		if (itsTarget) {
			theTargetOffset = (Vector2)(itsTarget.position - itsTransform.position);
			if (isInSight) {
				itsThrustMotor.SetRotate (1);
				// Entering needs under 70 and leaving needs over 80, so a target between the two
				// does not toggle the light every frame.
				if (80 < theTargetOffset.magnitude) {
					isInSight = false;
					itsSubLight.enabled = false;
				}
			}else{
				itsThrustMotor.SetRotate (0);
				if (70 > theTargetOffset.magnitude) {
					isInSight = true;
					itsSubLight.enabled = true;
				}
			}
		}else{
			itsThrustMotor.SetRotate (0);
		}
		// Only the XY part of the offset counts; any Z difference is dropped by the Vector2 cast.
		theAnchorOffset = (Vector2)(itsAnchorPoint - itsTransform.position);
		if (!(.1f >= theAnchorOffset.magnitude)) {
			itsThrustMotor.AddExternalForce (theAnchorOffset.normalized * 5);
		}
	}
}
