/*
 * Fires within 50 units of the target and turns left within 320 units of the camera, returns id
 * 38, and calls ForceEnding on its LifeManager when DockingAction receives false.
 */
using UnityEngine;

public class EnemyX38bController : EnemyMainController
{
	public override void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance)
	{
		if (theTargetDistance < 50)
			itsGunner.FireDirection (theTargetAngle, theTargetDistance, theTargetSpeed);

		if (theCameraDistance < 320)
			itsNavigator.TurnLeft ();
		else
			itsNavigator.GoIdle ();
	}

	public override void DockingAction (bool theStatus)
	{
		if (!theStatus)
			((LifeManager)GetComponent (typeof(LifeManager))).ForceEnding ();
	}

	public override int GetEnemyId ()
	{
		return 38;
	}
}
