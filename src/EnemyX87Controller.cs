/*
 * Approaches targets within 300 units in the mode held in itsAttackMode and fires inside 20 units;
 * otherwise it prowls, or roams freely when itsProwlRange is negative.
 */
using UnityEngine;

using System;

[System.Serializable]
public class EnemyX87Controller : EnemyMainController
{
     private EnemyNavigatorMode itsAttackMode;
     
	public override  void StartControll (){
		this.itsAttackMode = EnemyNavigatorMode.NORMAL;
	}
	
	public override  void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance){
		if (!(theTargetDistance >= 300))
		{
			this.itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, ((int)this.itsAttackMode));
			if (!(theTargetDistance >= 20))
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
	
	public override  void LifeCritical (){
		// Nothing here switches the mode back, so after critical life every later approach uses
		// ESCAPE.
		this.itsAttackMode = EnemyNavigatorMode.ESCAPE;
	}
	
	public override  int GetEnemyId (){
		return 87;
	}
}
