/*
 * Waits idle until DockingAction reports an undock, then turns left for a random 0.1 to 0.6
 * seconds, asks LifeManager to end it once, and keeps turning left afterwards.
 */
using UnityEngine;

using System;

[System.Serializable]
public class EnemyX70bController : EnemyMainController
{
     private  int itsDockPhase;
     private  float itsLifeTime;
     
	public override  void StartControll (){
		this.itsDockPhase = 0;
		this.itsLifeTime = float.PositiveInfinity;
	}
	
	public override  void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance){
        int aDockPhase;
		aDockPhase = this.itsDockPhase;
		if (aDockPhase == 0)
		{
			this.itsNavigator.GoIdle();
		}
		else if (aDockPhase == 1)
		{
			this.itsNavigator.TurnLeft();
			if (!(this.itsLifeTime >= Time.time))
			{
				// Phase 2 is set before ForceEnding, so this branch cannot repeat.
				this.itsDockPhase = 2;
				((LifeManager)this.GetComponent(typeof(LifeManager))).ForceEnding();
			}
		}
		else if (aDockPhase == 2)
		{
			this.itsNavigator.TurnLeft();
		}
	}
	
	/// <summary>
	/// Only false has an effect; a true status leaves the phase unchanged.
	/// </summary>
	public override  void DockingAction (bool theStatus){
		if (!theStatus)
		{
			this.itsDockPhase = 1;
			this.itsLifeTime = Time.time + UnityEngine.Random.Range(0.1f, 0.6f);
		}
	}
	
	public override  int GetEnemyId (){
		return 70;
	}
}
