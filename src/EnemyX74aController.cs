/*
 * Mounts two gun children, one on each side of the body. It attacks in SHOOTING3 mode while the
 * target is within 300 units and the navigator's prowl error stays below 0.9, and fires inside 50
 * units. Otherwise it prowls, or roams freely when itsProwlRange is negative.
 */
using UnityEngine;

using System;

[System.Serializable]
public class EnemyX74aController : EnemyMainController
{
    public GameObject itsGun;
     private Transform itsGunTransformL;
     private Transform itsGunTransformR;
     
	public override  void StartControll (){
		this.itsGunTransformL = (UnityEngine.Object.Instantiate(this.itsGun, this.itsTransform.position + Vector3.right * -3.05f, Quaternion.identity) as GameObject).transform;
		this.itsGunTransformL.parent = this.itsTransform;
		// The angle is set after parenting, so it is relative to the body: the left gun faces +90
		// degrees about z and the right gun faces -90.
		this.itsGunTransformL.localEulerAngles = Vector3.forward * 90;
		this.itsGunTransformR = (UnityEngine.Object.Instantiate(this.itsGun, this.itsTransform.position + Vector3.right * 3.05f, Quaternion.identity) as GameObject).transform;
		this.itsGunTransformR.parent = this.itsTransform;
		this.itsGunTransformR.localEulerAngles = Vector3.forward * -90;
	}
	
	public override  void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance){
		if (!(theTargetDistance >= 300) && !(this.itsNavigator.GetProwlError() >= 0.9f))
		{
			this.itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)EnemyNavigatorMode.SHOOTING3);
			if (!(theTargetDistance >= 50))
			{
				this.itsGunner.FireDirection(theTargetAngle, theTargetDistance, theTargetSpeed);
			}
		}
		else if (!(0 > this.itsProwlRange))
		{
			this.itsNavigator.ProwlAround();
		}
		else
		{
			this.itsNavigator.GoFree();
		}
	}
	
	public override  int GetEnemyId (){
		return 74;
	}
}
