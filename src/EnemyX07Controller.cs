/*
 * Runs an attack cycle. It idles until the target is within 200 units, then chases in NORMAL mode;
 * once within 10 units it keeps chasing for 8 seconds, then flees in ESCAPE mode for 2 seconds.
 * After that it re-engages if the target is still within 300 units, or goes back to idle.
 */
using UnityEngine;

public class EnemyX07Controller : EnemyMainController
{
	private int itsAttackPhase;
	private EnemyNavigatorMode itsAttackMode;
	private float itsTimeLimit;

	public override void StartControll ()
	{
		itsAttackPhase = 0;
		itsArmSwitcher.SwitchArmament (true);
	}

	public override void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance)
	{
		switch (itsAttackPhase) {
		case 0:
			if (theTargetDistance < 200) {
				itsAttackPhase = 1;
				itsAttackMode = EnemyNavigatorMode.NORMAL;
			}
			break;
		case 1:
			if (theTargetDistance < 10) {
				itsAttackPhase = 2;
				itsTimeLimit = Time.time + 8;
			}
			break;
		case 2:
			if (itsTimeLimit < Time.time) {
				itsAttackPhase = 3;
				itsAttackMode = EnemyNavigatorMode.ESCAPE;
				itsTimeLimit = Time.time + 2;
			}
			break;
		case 3:
			if (itsTimeLimit < Time.time) {
				if (theTargetDistance < 300) {
					itsAttackPhase = 1;
					itsAttackMode = EnemyNavigatorMode.NORMAL;
				} else
					itsAttackPhase = 0;
			}
			break;
		}

		// Phase 0 means no attack; in every other phase the enum mode is passed to the navigator
		// as an int.
		if (0 < itsAttackPhase)
			itsNavigator.MoveDirection (theTargetAngle, theTargetDistance, theTargetSpeed, (int)itsAttackMode);
		else if (0 <= itsProwlRange)
			itsNavigator.ProwlAround ();
		else
			itsNavigator.GoFree ();
	}

	/// <summary>
	/// itsTimeLimit is left as it was, so phase 3 ends as soon as the earlier limit has passed,
	/// which can be on the next update.
	/// </summary>
	public override void LifeCritical ()
	{
		itsAttackMode = EnemyNavigatorMode.NORMAL;
		itsAttackPhase = 3;
	}

	public override int GetEnemyId ()
	{
		return 7;
	}
}
