/*
 * Patrols with argument 1 when itsProwlRange is zero or more and otherwise goes free, whatever the
 * target distance. Separately it switches armament on under 44.5 and off above 45.5. The one-unit
 * gap and the flag keep SwitchArmament from being called every frame or flickering near the edge.
 */
using UnityEngine;

[System.Serializable]
public class EnemyD09Controller : EnemyMainController {

    /// <summary>
    /// Mirrors the last value sent to SwitchArmament.
    /// </summary>
    private bool isDeflectorActive;

    #region インターフェイス
    //初期化処理
    public override void StartControll() {
        isDeflectorActive = false;
    }
    //メインの制御処理
    public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
        if (0 <= itsProwlRange) {
            itsNavigator.PatrolAround(1);
        } else {
            itsNavigator.GoFree();
        }
        if (isDeflectorActive) {
            if (45.5f < theTargetDistance) {
                itsArmSwitcher.SwitchArmament(false);
                isDeflectorActive = false;
            }
        } else {
            if (theTargetDistance < 44.5f) {
                itsArmSwitcher.SwitchArmament(true);
                isDeflectorActive = true;
            }
        }
    }
    public override int GetEnemyId() { return 9; }
    #endregion

    public override void Main() {
    }

}
