/*
 * Moves toward the target in SHOOTING2 mode while it is under 300 away and fires once it is under
 * 30. Farther out it prowls when itsProwlRange is zero or more and otherwise goes free. Nothing is
 * stored between calls.
 */
using UnityEngine;

[System.Serializable]
public class EnemyA61Controller: EnemyMainController {

    #region インターフェイス
    //メインの制御処理
    public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
        if (theTargetDistance < 300) {
            itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)EnemyNavigatorMode.SHOOTING2);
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
    public override int GetEnemyId() { return 61; }
    #endregion

    public override void Main() {
    }

}
