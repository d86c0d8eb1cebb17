/*
 * Runs a hit-and-run attack within 300 units. It flies by in FLYBY mode; when the target comes
 * inside 50 units it escapes for 0.3 seconds, then moves in FREE mode for 3 seconds before flying
 * by again. Beyond 300 units the cycle resets and it prowls or roams.
 */
using UnityEngine;

using System;

[System.Serializable]
public class EnemyX81Controller : EnemyMainController
{
     private EnemyNavigatorMode itsAttackMode;
     private int itsAttackPhase;
     private float itsPhaseLimit;
     
	public override  void StartControll (){
		this.itsAttackMode = EnemyNavigatorMode.FLYBY;
		this.itsAttackPhase = 0;
		this.itsPhaseLimit = float.PositiveInfinity;
	}
	
	public override  void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance){
		if (!(theTargetDistance >= 300))
		{
			int aAttackPhase;
			aAttackPhase = this.itsAttackPhase;
			// While in phase 1 or 2 the 50-unit check is skipped, so a new escape cannot start
			// until the cycle is back at phase 0.
			if (aAttackPhase == 1 || aAttackPhase == 2)
			{
				if (aAttackPhase == 1 && !(this.itsPhaseLimit >= Time.time))
				{
					this.itsAttackMode = EnemyNavigatorMode.FREE;
					this.itsAttackPhase = 2;
					this.itsPhaseLimit = Time.time + 3;
				}
				// Right after the switch to phase 2 the new three-second limit lies in the future,
				// so this reset cannot also fire in the same frame.
				if (!(this.itsPhaseLimit >= Time.time))
				{
					this.itsAttackMode = EnemyNavigatorMode.FLYBY;
					this.itsAttackPhase = 0;
					this.itsPhaseLimit = float.PositiveInfinity;
				}
			}
			else if (!(theTargetDistance >= 50))
			{
				this.itsAttackMode = EnemyNavigatorMode.ESCAPE;
				this.itsAttackPhase = 1;
				this.itsPhaseLimit = Time.time + 0.3f;
			}
			this.itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, ((int)this.itsAttackMode));
			if (!(theTargetDistance >= 50))
			{
				this.itsGunner.FireDirection(theTargetAngle, theTargetDistance, theTargetSpeed);
			}
		}
		else
		{
			if (0 < this.itsAttackPhase)
			{
				this.itsAttackMode = EnemyNavigatorMode.FLYBY;
				this.itsAttackPhase = 0;
				this.itsPhaseLimit = float.PositiveInfinity;
			}
			if (!(0 > this.itsProwlRange))
			{
				this.itsNavigator.ProwlAround();
			}
			else
			{
				this.itsNavigator.GoFree();
			}
		}
	}
	
	public override  int GetEnemyId (){
		return 81;
	}
}
