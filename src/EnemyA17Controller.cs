/*
 * Enemy with ID 17. It acts like the ID 1 enemy but fires only within 20 units, and its movement
 * mode is held in a field that starts as SHOOTING2.
 */
using UnityEngine;

//見つけて近寄って撃ってくる敵
[System.Serializable]
public class EnemyA17Controller : EnemyMainController {
	//攻撃時の移動モード
	private EnemyNavigatorMode itsAttackMode;

	//---------------------------------------------制御開始
	public override void StartControll() {
		itsAttackMode = EnemyNavigatorMode.SHOOTING2;
	}
	
	//自分戦闘
	public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
		//ロックオン300m
		if(300 > theTargetDistance) {
			itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)itsAttackMode);
			if(20 > theTargetDistance) {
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
	
	//死にそうなら逃げているふり
	public override void LifeCritical() {
		// The switch to ESCAPE is never undone, and the enemy still fires whenever the target
		// comes within 20 units.
		itsAttackMode = EnemyNavigatorMode.ESCAPE;
	}

	//特殊敵ID
	public override int GetEnemyId() {
		return 17;
	}
}
