/*
 * Switches its alternate armament on at start, then turns left while within 45 units of the camera
 * and idles otherwise.
 */
using UnityEngine;

public class EnemyX54Controller : EnemyMainController
{
	public override void StartControll ()
	{
		itsArmSwitcher.SwitchArmament (true);
	}

	public override void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance)
	{
		if (theCameraDistance < 45)
			itsNavigator.TurnLeft ();
		else
			itsNavigator.GoIdle ();
	}

	public override int GetEnemyId ()
	{
		return 54;
	}
}
