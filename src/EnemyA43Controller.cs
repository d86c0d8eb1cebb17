/*
 * Moves toward the target in SHOOTING3 mode while it is under 300 away and fires once it is under
 * 35. Farther out it prowls when itsProwlRange is zero or more and otherwise goes free. No state
 * of its own is kept between calls.
 */
using UnityEngine;

[System.Serializable]
public class EnemyA43Controller : EnemyMainController {

    #region インターフェイス
    //メインの制御処理
    public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
        if (theTargetDistance < 300) {
            itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)EnemyNavigatorMode.SHOOTING3);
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
    public override int GetEnemyId() { return 43; }
    #endregion

    public override void Main() {
    }

}
