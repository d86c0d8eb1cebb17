/*
 * Spawns one obstacle prefab at its own position and then destroys itself. Setup must supply the
 * prefab, target and wait, because Start waits until a target is set. After the wait, a negative
 * setup value spawns at once. Otherwise it checks every second and spawns after a random 0.05–1.05
 * s delay once the target is within 350 units. If the target vanishes first, nothing spawns.
 */
using System;
using System.Collections;
using UnityEngine;

using Object = UnityEngine.Object;

[Serializable]
public class ObstacleStarterController : MonoBehaviour
{
	private Transform itsTransform;
	private Transform itsTarget;
	private GameObject itsObstacle;
	private float itsWaitTime;
	private bool isImmediate;

	public virtual void Awake ()
	{
		itsTransform = transform;
		itsTarget = null;
		itsObstacle = null;
		itsWaitTime = 0;
		isImmediate = false;
	}

	public virtual IEnumerator Start ()
	{
		yield return null;
		while (!itsTarget) {
			yield return null;
		}
		yield return new WaitForSeconds (itsWaitTime + .05f);
		if (isImmediate) {
			Object.Instantiate (itsObstacle, itsTransform.position, Quaternion.identity);
		}else{
			while (true) {
				if (itsTarget) {
					// InverseTransformPoint gives the distance in this object's local space, so
					// its scale changes the 350 threshold.
					if (itsTransform.InverseTransformPoint (itsTarget.position).magnitude < 350) {
						yield return new WaitForSeconds (UnityEngine.Random.Range (.05f, 1.05f));
						Object.Instantiate (itsObstacle, itsTransform.position, Quaternion.identity);
						break;
					}
				}else{
					break;
				}
				yield return new WaitForSeconds (1);
			}
		}
		Object.Destroy (gameObject);
	}
	
	public virtual void Setup (GameObject theObstacle, GameObject theTarget, float theWaitTime)
	{
		itsObstacle = theObstacle;
		itsTarget = theTarget.transform;
		// The sign picks the mode and the magnitude is the delay: -2 spawns at once after 2.05 s,
		// while 2 starts proximity checks after 2.05 s.
		itsWaitTime = Mathf.Abs (theWaitTime);
		isImmediate = theWaitTime < 0;
	}
}
