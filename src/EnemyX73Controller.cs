/*
 * Approaches a target within 200 units in SHOOTING3 mode and fires inside 30 units; farther out it
 * prowls, unless itsProwlRange is negative, in which case it roams freely.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyX73Controller : EnemyMainController
{
	public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance)
	{
		if (!(theTargetDistance >= 200f))
		{
			itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)EnemyNavigatorMode.SHOOTING3);
			if (!(theTargetDistance >= 30f))
			{
				itsGunner.FireDirection(theTargetAngle, theTargetDistance, theTargetSpeed);
			}
		}
		else if (!(0 > itsProwlRange))
		{
			itsNavigator.ProwlAround();
		}
		else
		{
			itsNavigator.GoFree();
		}
	}

	public override int GetEnemyId()
	{
		return 73;
	}
}
