/*
 * Moves toward the target in a stored mode while it is under 300 away and fires under 35. Farther
 * out it prowls when itsProwlRange is zero or more and otherwise goes free. StartControll sets
 * SHOOTING2, and LifeCritical replaces it with ESCAPE, which then applies to every later call
 * while shooting continues.
 */
using UnityEngine;

[System.Serializable]
public class EnemyA80Controller : EnemyMainController {

    private EnemyNavigatorMode itsAttackMode;

    #region インターフェイス
    //初期化処理
    public override void StartControll() {
        itsAttackMode = EnemyNavigatorMode.SHOOTING2;
    }
    //メインの制御処理
    public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
        if (theTargetDistance < 300) {
            itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)itsAttackMode);
            if (theTargetDistance < 35) {
                itsGunner.FireDirection(theTargetAngle, theTargetDistance, theTargetSpeed);
            }
        } else {
            if (0 <= itsProwlRange) {
                itsNavigator.ProwlAround();
            } else {
                itsNavigator.GoFree();
            }
        }
    }
    //ライフクリティカル
    public override void LifeCritical() {
        itsAttackMode = EnemyNavigatorMode.ESCAPE;
    }
    public override int GetEnemyId() { return 80; }
    #endregion

    public override void Main() {
    }

}
