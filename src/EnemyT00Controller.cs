/*
 * Chases the target with MoveDirection in mode 1 when it is closer than 100 units, otherwise
 * prowls its area if one is set or roams freely.
 */
using UnityEngine;

public class EnemyT00Controller : EnemyMainController
{
	public override void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance)
	{
		if (theTargetDistance < 100)
			itsNavigator.MoveDirection (theTargetAngle, theTargetDistance, theTargetSpeed, 1);
		else if (0 <= itsProwlRange)
			itsNavigator.ProwlAround ();
		else
			itsNavigator.GoFree ();
	}

	public override int GetEnemyId ()
	{
		return 0;
	}
}
