/*
 * Switches armament on once in StartControll and does not change it afterwards. Each call then
 * moves toward the target in SHOOTING1 mode while it is under 300 away. Farther out it prowls when
 * itsProwlRange is zero or more and otherwise goes free.
 */
using UnityEngine;

[System.Serializable]
public class EnemyD46Controller : EnemyMainController {

    #region インターフェイス
    //初期化処理
    public override void StartControll() {
        itsArmSwitcher.SwitchArmament(true);
    }
    //メインの制御処理
    public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
        if (theTargetDistance < 300) {
            itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)EnemyNavigatorMode.SHOOTING1);
        } else {
            if (0 <= itsProwlRange) {
                itsNavigator.ProwlAround();
            } else {
                itsNavigator.GoFree();
            }
        }
    }
    public override int GetEnemyId() { return 46; }
    #endregion

    public override void Main() {
    }

}
