/*
 * Turns left near the camera and idles otherwise. Once a second it checks its armament: if the arm
 * switcher reports it off, the next check a second later switches it back on.
 */
using UnityEngine;

public class EnemyX21Controller : EnemyMainController
{
	private float itsHoldTime;
	private bool isShieldActive;

	public override void StartControll ()
	{
		itsHoldTime = Time.time;
		itsArmSwitcher.SwitchArmament (true);
		isShieldActive = true;
	}

	public override void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance)
	{
		if (theCameraDistance < 45)
			itsNavigator.TurnLeft ();
		else
			itsNavigator.GoIdle ();

		if (itsHoldTime < Time.time) {
			if (isShieldActive) {
				// A false status here leads to a switch-on only at the check one second later.
				isShieldActive = itsArmSwitcher.GetArmamentStatus ();
			} else {
				itsArmSwitcher.SwitchArmament (true);
				isShieldActive = true;
			}
			itsHoldTime = Time.time + 1;
		}
	}

	public override int GetEnemyId ()
	{
		return 21;
	}
}
