/*
 * Approaches within 100 units in SHOOTING1 mode and otherwise patrols or roams. It turns its
 * armament on below 29.5 units and off above 30.5, and the one-unit gap stops it toggling on every
 * frame near 30.
 */
using UnityEngine;

using System;

[System.Serializable]
public class EnemyX99Controller : EnemyMainController
{
     private bool isChaosfestActive;
     
	public override  void StartControll (){
		this.isChaosfestActive = false;
	}
	
	public override  void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance){
		if (!(theTargetDistance >= 100))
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
		if (this.isChaosfestActive)
		{
			if (!(30.5f >= theTargetDistance))
			{
				this.itsArmSwitcher.SwitchArmament(false);
				this.isChaosfestActive = false;
			}
		}
		else if (!(theTargetDistance >= 29.5f))
		{
			this.itsArmSwitcher.SwitchArmament(true);
			this.isChaosfestActive = true;
		}
	}
	
	public override  void LifeCritical (){
		// At critical life it calls the warhead's UnlockFuse.
		this.itsWarheadAction.UnlockFuse();
	}
	
	public override  int GetEnemyId (){
		return 99;
	}
}
