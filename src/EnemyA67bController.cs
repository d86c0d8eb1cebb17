/*
 * Makes no navigator call until DockingAction reports false; from then on it moves toward the
 * target in SHOOTING3 mode on every call. Firing under 30 does not wait for undocking, so it also
 * shoots while docked.
 */
using UnityEngine;

[System.Serializable]
public class EnemyA67bController: EnemyMainController {

    private bool isDockOff;

    #region インターフェイス
    //初期化処理
    public override void StartControll() {
        isDockOff = false;
    }
    //メインの制御処理
    public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
        if (isDockOff == true) {
            itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)EnemyNavigatorMode.SHOOTING3);
        }
        if (theTargetDistance < 30) {
            itsGunner.FireDirection(theTargetAngle, theTargetDistance, theTargetSpeed);
        }
    }
    //ドッキング処理
    public override void DockingAction(bool theStatus) {
        // A true status is ignored, so once isDockOff is set it never goes back to false.
        if (!theStatus) {
            isDockOff = true;
        }
    }
    public override int GetEnemyId() { return 67; }
    #endregion

    public override void Main() {
    }

}
