/*
 * Enemy with ID 1. Within 300 units it moves against the target in SHOOTING3 mode and fires within
 * 30. Farther away it prowls when itsProwlRange is zero or more, and otherwise goes free.
 */
using UnityEngine;

//見つけて撃ってくる敵
[System.Serializable]
public class EnemyA01Controller : EnemyMainController {
	//自分戦闘
	public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
		//ロックオン300m
		if(300 > theTargetDistance) {
			itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)EnemyNavigatorMode.SHOOTING3);
			if(30 > theTargetDistance) {
				itsGunner.FireDirection(theTargetAngle, theTargetDistance, theTargetSpeed);
			}
		//見えなければ徘徊戦闘
		} else {
			if(0 <= itsProwlRange) {
				itsNavigator.ProwlAround();
			} else {
				itsNavigator.GoFree();
			}
		}
	}
	//特殊敵ID
	public override int GetEnemyId() {
		return 1;
	}
}
