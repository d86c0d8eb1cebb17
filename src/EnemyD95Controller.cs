/*
 * Moves toward the target in SHOOTING1 mode while it is under 300 away. Farther out it prowls when
 * itsProwlRange is zero or more and otherwise goes free. Armament switches on under 9.5 and off
 * above 10.5. The flag limits SwitchArmament to once per crossing, and the gap keeps it steady
 * around 10.
 */
using UnityEngine;

[System.Serializable]
public class EnemyD95Controller : EnemyMainController {

    private bool isBirdlimeActive;

    #region インターフェイス
    //初期化処理
    public override void StartControll() {
        isBirdlimeActive = false;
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
        if (isBirdlimeActive) {
            if (10.5f < theTargetDistance) {
                itsArmSwitcher.SwitchArmament(false);
                isBirdlimeActive = false;
            }
        } else {
            if (theTargetDistance < 9.5f) {
                itsArmSwitcher.SwitchArmament(true);
                isBirdlimeActive = true;
            }
        }
    }
    public override int GetEnemyId() { return 95; }
    #endregion

    public override void Main() {
    }

}
