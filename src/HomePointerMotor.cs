/*
 * Shows a pointer plane only while the object is more than 299 units from the origin in XY, and
 * then turns it about Z.
 */
using System;
using UnityEngine;

[Serializable]
public class HomePointerMotor : MonoBehaviour
{
	private Transform itsTransform;
	private Renderer itsRenderer;
	private bool isMarkerActive;
	
	public virtual void Awake ()
	{
		itsTransform = transform;
		itsRenderer = itsTransform.Find ("HomePointerPlane").renderer;
		isMarkerActive = false;
	}
	
	public virtual void Update ()
	{
		Vector2 myPosition = (Vector2)itsTransform.position;
		if (myPosition.magnitude > 299) {
			// The renderer is switched only when the state changes, not every frame.
			if (!isMarkerActive) {
				isMarkerActive = true;
				itsRenderer.enabled = true;
			}
			// The angle is measured from -Y and signed by x: position (300, 0) gives 90 degrees,
			// and (0, -300) gives 0.
			itsTransform.localEulerAngles = new Vector3 (0, 0, Vector2.Angle (myPosition, -Vector2.up) * Mathf.Sign (myPosition.x));
		}else if (isMarkerActive) {
			isMarkerActive = false;
			itsRenderer.enabled = false;
		}
	}
}
