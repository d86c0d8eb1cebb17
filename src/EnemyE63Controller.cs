/*
 * Keeps armament on by checking it once a second: while GetArmamentStatus reports true it only
 * schedules the next check. When it reports false, the controller waits 5 seconds and switches
 * armament back on. Movement is separate: it turns left while the camera is under 45 away and
 * idles otherwise.
 */
using UnityEngine;

[System.Serializable]
public class EnemyE63Controller : EnemyMainController {

    private float itsHoldTime;
    /// <summary>
    /// True while armament is expected on; false during the 5-second wait.
    /// </summary>
    private bool isShieldActive;

    #region インターフェイス
    //初期化処理
    public override void StartControll() {
        // Set to now so the first check runs on the next call with a later Time.time.
        itsHoldTime = Time.time;
        itsArmSwitcher.SwitchArmament(true);
        isShieldActive = true;
    }
    //メインの制御処理
    public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
        if (theCameraDistance < 45) {
            itsNavigator.TurnLeft();
        } else {
            itsNavigator.GoIdle();
        }
        if (itsHoldTime < Time.time) {
            if (isShieldActive) {
                if (itsArmSwitcher.GetArmamentStatus()) {
                    itsHoldTime = Time.time + 1;
                } else {
                    isShieldActive = false;
                    itsHoldTime = Time.time + 5;
                }
            } else {
                itsArmSwitcher.SwitchArmament(true);
                isShieldActive = true;
                itsHoldTime = Time.time + 1;
            }
        }
    }
    public override int GetEnemyId() { return 63; }
    #endregion

    public override void Main() {
    }

}
