/*
 * Chases the target within 300 units, otherwise prowls or roams. It also switches its alternate
 * armament on when the target comes inside 99.5 units and off beyond 100.5.
 */
using UnityEngine;

public class EnemyX03Controller : EnemyMainController
{
	private bool isFlowerstormActive;

	public override void StartControll ()
	{
		isFlowerstormActive = false;
	}

	public override void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance)
	{
		if (theTargetDistance < 300)
			itsNavigator.MoveDirection (theTargetAngle, theTargetDistance, theTargetSpeed, 1);
		else if (0 <= itsProwlRange)
			itsNavigator.ProwlAround ();
		else
			itsNavigator.GoFree ();

		if (isFlowerstormActive) {
			// The one-unit gap between the two thresholds stops a target hovering near 100 units
			// from toggling the armament every frame.
			if (100.5f < theTargetDistance) {
				itsArmSwitcher.SwitchArmament (false);
				isFlowerstormActive = false;
			}
		} else if (theTargetDistance < 99.5f) {
			itsArmSwitcher.SwitchArmament (true);
			isFlowerstormActive = true;
		}
	}

	public override int GetEnemyId ()
	{
		return 3;
	}
}
