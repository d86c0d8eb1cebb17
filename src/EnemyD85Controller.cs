/*
 * Switches armament on at start and afterwards only turns left while the camera is under 50 away.
 * Otherwise it makes no navigator call, and the target values are not used.
 */
using UnityEngine;

[System.Serializable]
public class EnemyD85Controller : EnemyMainController {

    #region インターフェイス
    //初期化処理
    public override void StartControll() {
        itsArmSwitcher.SwitchArmament(true);
    }
    //メインの制御処理
    public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
        if (theCameraDistance < 50) {
            itsNavigator.TurnLeft();
        }
    }
    public override int GetEnemyId() { return 85; }
    #endregion

    public override void Main() {
    }

}
