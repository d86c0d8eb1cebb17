/*
 * A turret that swivels up to 100 degrees either side of its spawn heading and fires at targets
 * inside 50 units while docked. After DockingAction reports release, it roams freely for 0.2 to
 * 0.5 seconds, asks LifeManager to end it, and then does nothing more.
 */
using UnityEngine;

using System;

[System.Serializable]
public class EnemyX74bController : EnemyMainController
{
     private int itsDockPhase;
     private float itsLifeTime;
     private float itsAngleMed;
     private float itsAngleMin;
     private float itsAngleMax;
     
	public override  void StartControll (){
		this.itsDockPhase = 0;
		this.itsLifeTime = float.PositiveInfinity;
		this.itsAngleMed = Mathf.Repeat(-this.itsTransform.localEulerAngles.z + 540, 360) - 180;
		this.itsAngleMin = this.itsAngleMed - 100;
		this.itsAngleMax = this.itsAngleMed + 100;
	}
	
	public override  void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance){
        float aGunAngle;
		float aTargetOffset;
		float aAimOffset;
		float aAimError;
		int aDockPhase;
		aDockPhase = this.itsDockPhase;
		if (aDockPhase == 0)
		{
			if (!(theTargetDistance >= 50))
			{
				aGunAngle = Mathf.Repeat(-this.itsTransform.localEulerAngles.z + 540, 360) - 180;
				aTargetOffset = Mathf.Repeat(aGunAngle + theTargetAngle - this.itsAngleMed + 900, 360) - 180;
				// Targets within 120 degrees of rest are followed up to the 100-degree limit, so
				// 110 aims at 100; beyond 120 the aim goes back to rest.
				aAimOffset = 120 >= Mathf.Abs(aTargetOffset) ? Mathf.Clamp(aTargetOffset, -100, 100) : 0;
				aAimError = Mathf.Repeat(this.itsAngleMed + aAimOffset - aGunAngle + 900, 360) - 180;
				// The gun turns at five times the aim error, capped at 180 degrees a second, and
				// the shot below does not wait for it to be on target.
				this.itsTransform.Rotate(Vector3.forward * Mathf.Clamp(aAimError * -5, -180, 180) * Time.deltaTime);
				this.itsGunner.FireDirection(theTargetAngle, theTargetDistance, theTargetSpeed);
			}
		}
		else if (aDockPhase == 1)
		{
			this.itsNavigator.GoFree();
			if (!(this.itsLifeTime >= Time.time))
			{
				this.itsDockPhase = 2;
				((LifeManager)this.GetComponent(typeof(LifeManager))).ForceEnding();
			}
		}
	}
	
	public override  void DockingAction (bool theStatus){
		if (!theStatus)
		{
			this.itsDockPhase = 1;
			this.itsLifeTime = Time.time + UnityEngine.Random.Range(0.2f, 0.5f);
		}
	}
	
	public override  int GetEnemyId (){
		return 74;
	}
}
