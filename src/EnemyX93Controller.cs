/*
 * Approaches within 300 units in SHOOTING1 mode and otherwise patrols or roams. It switches its
 * armament on below 49.5 units and off above 50.5.
 */
using UnityEngine;

using System;

[System.Serializable]
public class EnemyX93Controller : EnemyMainController
{
     private bool isVenommistActive;
     
	public override  void StartControll (){
		this.isVenommistActive = false;
	}
	
	public override  void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance){
		if (!(theTargetDistance >= 300))
		{
			this.itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)EnemyNavigatorMode.SHOOTING1);
		}
		else if (!(0 > this.itsProwlRange))
		{
			this.itsNavigator.PatrolAround(1);
		}
		else
		{
			this.itsNavigator.GoFree();
		}
		// The one-unit gap keeps the switch from flipping on every frame while the target hovers
		// near 50, and the flag makes each switch call happen once per crossing.
		if (this.isVenommistActive)
		{
			if (!(50.5f >= theTargetDistance))
			{
				this.itsArmSwitcher.SwitchArmament(false);
				this.isVenommistActive = false;
			}
		}
		else if (!(theTargetDistance >= 49.5f))
		{
			this.itsArmSwitcher.SwitchArmament(true);
			this.isVenommistActive = true;
		}
	}
	
	public override  int GetEnemyId (){
		return 93;
	}
}
