using UnityEngine;

/// <summary>
/// Moves toward the target in a stored mode while it is under 300 away and fires under 20. Farther
/// out it prowls when itsProwlRange is zero or more and otherwise goes free. The mode starts as
/// NORMAL in StartControll, and LifeCritical turns it to ESCAPE for all later calls; firing at
/// close range continues.
/// </summary>
[System.Serializable]
public class EnemyA59Controller : EnemyMainController {

    private EnemyNavigatorMode itsAttackMode;

    #region インターフェイス
    //初期化処理
    public override void StartControll() {
        itsAttackMode = EnemyNavigatorMode.NORMAL;
    }
    //メインの制御処理
    public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
        if (theTargetDistance < 300) {
            itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)itsAttackMode);
            if (theTargetDistance < 20) {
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
    public override int GetEnemyId() { return 59; }
    #endregion

    public override void Main() {
    }

}
