/*
 * Moves toward the target in a stored navigator mode while it is under 300 away and fires only
 * under 30. Farther out it prowls when itsProwlRange is zero or more and otherwise goes free.
 * LifeCritical changes the stored mode from SHOOTING2 to ESCAPE, so every later call moves in
 * ESCAPE but still fires at close range.
 */
using UnityEngine;

[System.Serializable]
public class EnemyA26Controller : EnemyMainController {

    /// <summary>
    /// Mode passed to MoveDirection: SHOOTING2 from StartControll, ESCAPE after LifeCritical.
    /// </summary>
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
            if (theTargetDistance < 30) {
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
    public override int GetEnemyId() { return 26; }
    #endregion

    public override void Main() {
    }

}
