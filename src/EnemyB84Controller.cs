/*
 * Moves toward the target in SHOOTING3 mode while it is under 300 away and fires only between 12
 * and 30, so it stops shooting at very close range. Farther out it prowls when itsProwlRange is
 * zero or more and otherwise goes free.
 */
using UnityEngine;

[System.Serializable]
public class EnemyB84Controller : EnemyMainController {

    #region インターフェイス
    //メインの制御処理
    public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
        if (theTargetDistance < 300) {
            itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)EnemyNavigatorMode.SHOOTING3);

            if ((theTargetDistance < 30) && (12 < theTargetDistance)) {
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
    public override int GetEnemyId() { return 84; }
    #endregion

    public override void Main() {
    }

}
