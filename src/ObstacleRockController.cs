/*
 * Keeps the obstacle still for itsStartWait plus 0.1 seconds, then spins it in a randomly chosen
 * direction every frame.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ObstacleRockController : MonoBehaviour
{
	public float itsStartWait;
	public ObstacleRockController() : base() { }

	private ThrustMotor itsThrustMotor;
	private float itsRotate;

	public virtual void Awake ()
	{
		itsThrustMotor = GetComponent (typeof(ThrustMotor)) as ThrustMotor;
		itsRotate = 0;
	}

	public virtual IEnumerator Start ()
	{
		yield return new WaitForSeconds (itsStartWait + .1f);
		// A random value below 0.5 gives -1 and anything else gives 1, so each direction has about
		// even odds.
		itsRotate = !(UnityEngine.Random.value >= .5f) ? -1 : 1;
	}

	public virtual void Update ()
	{
		itsThrustMotor.SetThrust (0);
		itsThrustMotor.SetRotate (itsRotate);
	}
}
