/*
 * Flies by and fires at targets within 60 units; otherwise it circles right while the camera is
 * within 300 units and idles beyond that.
 */
using UnityEngine;

using System;

[System.Serializable]
public class EnemyX86Controller : EnemyMainController
{
	public override  void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance){
		if (!(theTargetDistance >= 60))
		{
			this.itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)EnemyNavigatorMode.FLYBY);
			this.itsGunner.FireDirection(theTargetAngle, theTargetDistance, theTargetSpeed);
		}
		else if (!(theCameraDistance >= 300))
		{
			this.itsNavigator.TurnRight();
		}
		else
		{
			this.itsNavigator.GoIdle();
		}
	}
	
	/// <summary>
	/// At critical life it calls the warhead's SelfFire with 0.05.
	/// </summary>
	public override  void LifeCritical (){
		this.itsWarheadAction.SelfFire(0.05f);
	}
	
	public override  int GetEnemyId (){
		return 86;
	}
}
