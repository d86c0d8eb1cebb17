/*
 * Keeps the obstacle spinning in place by setting thrust 0 and rotation 1 on its ThrustMotor every
 * frame.
 */
using System;
using UnityEngine;

[Serializable]
public class ObstacleTargetController : MonoBehaviour
{
	private ThrustMotor itsThrustMotor;
	
	public ObstacleTargetController() : base() { }
	
	public virtual void Awake ()
	{
		itsThrustMotor = GetComponent (typeof(ThrustMotor)) as ThrustMotor;
	}

	public virtual void Update ()
	{
		itsThrustMotor.SetThrust (0);
		itsThrustMotor.SetRotate (1);
	}
}
