/*
 * Chases in SHOOTING2 mode within 150 units and fires within 25, otherwise prowls or roams.
 * LifeCritical changes the chase mode to ESCAPE, and nothing sets it back afterwards.
 */
using UnityEngine;

public class EnemyX48Controller : EnemyMainController
{
	private EnemyNavigatorMode itsAttackMode;

	public override void StartControll ()
	{
		itsAttackMode = EnemyNavigatorMode.SHOOTING2;
	}

	public override void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance)
	{
		if (theTargetDistance < 150) {
			itsNavigator.MoveDirection (theTargetAngle, theTargetDistance, theTargetSpeed, (int)itsAttackMode);
			if (theTargetDistance < 25)
				itsGunner.FireDirection (theTargetAngle, theTargetDistance, theTargetSpeed);
		} else if (0 <= itsProwlRange)
			itsNavigator.ProwlAround ();
		else
			itsNavigator.GoFree ();
	}

	public override void LifeCritical ()
	{
		itsAttackMode = EnemyNavigatorMode.ESCAPE;
	}

	public override int GetEnemyId ()
	{
		return 48;
	}
}
