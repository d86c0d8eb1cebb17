/*
 * At start it rotates the body to a random angle about z and builds a chain of five itsBodyB
 * segments ending in one itsBodyC, each hinged to the one before. In play it fires within 50 units
 * of the target and turns left within 320 units of the camera.
 */
using UnityEngine;

public class EnemyX38aController : EnemyMainController
{
	public GameObject itsBodyB;
	public GameObject itsBodyC;

	public override void StartControll ()
	{
		GameObject theInstance;
		Transform theInstanceTransform;
		Transform theParentTransform;
		Rigidbody theParentRigidbody;

		// set random rotation
		itsTransform.Rotate (new Vector3 (0, 0, Random.Range (0, 360)));

		theParentTransform = itsTransform;
		theParentRigidbody = rigidbody;

		// create independed parts
		for (int i = 0; i < 5; i++) {
			theInstance = (GameObject)Instantiate (itsBodyB, itsTransform.position - Vector3.up * 5.5f, Quaternion.identity);
			theInstanceTransform = theInstance.transform;
			theInstanceTransform.parent = theParentTransform;
			// Each segment takes the same local offset and -45 degree turn relative to its parent,
			// so these add up along the chain.
			theInstanceTransform.localPosition = new Vector3 (3.8891f, -1.6109f, 0);
			theInstanceTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, -45));
			theInstance.hingeJoint.connectedBody = theParentRigidbody;
			theParentTransform = theInstanceTransform;
			theParentRigidbody = theInstance.rigidbody;
		}

		theInstance = (GameObject)Instantiate (itsBodyC, itsTransform.position - Vector3.up * 5.5f, Quaternion.identity);
		theInstanceTransform = theInstance.transform;
		theInstanceTransform.parent = theParentTransform;
		theInstanceTransform.localPosition = new Vector3 (3.8891f, -1.6109f, 0);
		theInstanceTransform.localRotation = Quaternion.Euler (new Vector3 (0, 0, -45));
		theInstance.hingeJoint.connectedBody = theParentRigidbody;
	}
	
	public override void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance)
	{
		if (theTargetDistance < 50)
			itsGunner.FireDirection (theTargetAngle, theTargetDistance, theTargetSpeed);

		if (theCameraDistance < 320)
			itsNavigator.TurnLeft ();
		else
			itsNavigator.GoIdle ();
	}

	public override int GetEnemyId ()
	{
		return 38;
	}
}
