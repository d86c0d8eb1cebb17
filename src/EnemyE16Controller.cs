/*
 * Switches armament on once at start. Each call then turns left while the camera is under 45 away
 * and idles otherwise, ignoring the target entirely.
 */
using UnityEngine;

[System.Serializable]
public class EnemyE16Controller : EnemyMainController {

    #region インターフェイス
    //初期化処理
    public override void StartControll() {
        itsArmSwitcher.SwitchArmament(true);
    }
    //メインの制御処理
    public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
        if (theCameraDistance < 45) {
            itsNavigator.TurnLeft();
        } else {
            itsNavigator.GoIdle();
        }
    }
    public override int GetEnemyId() { return 16; }
    #endregion

    public override void Main() {
    }

}
