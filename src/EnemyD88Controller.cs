/*
 * Moves toward the target in SHOOTING1 mode while it is under 300 away. Farther out it prowls when
 * itsProwlRange is zero or more and otherwise goes free. Armament switches on under 14.5 and off
 * above 15.5. The flag makes each switch happen once per crossing, and the one-unit gap stops
 * flickering at the boundary.
 */
using UnityEngine;

[System.Serializable]
public class EnemyD88Controller : EnemyMainController {

    private bool isShakerActive;

    #region インターフェイス
    //初期化処理
    public override void StartControll() {
        isShakerActive = false;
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
        if (isShakerActive) {
            if (15.5f < theTargetDistance) {
                itsArmSwitcher.SwitchArmament(false);
                isShakerActive = false;
            }
        } else {
            if (theTargetDistance < 14.5f) {
                itsArmSwitcher.SwitchArmament(true);
                isShakerActive = true;
            }
        }
    }
    public override int GetEnemyId() { return 88; }
    #endregion

    public override void Main() {
    }

}
