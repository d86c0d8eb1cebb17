/*
 * Moves in SHOOTING1 mode while the target is under 100 away. Farther out it patrols with argument
 * -1 when itsProwlRange is zero or more and otherwise goes free. Separately it switches armament
 * on under 25 and off above 26, so between 25 and 26 the current state holds.
 */
using UnityEngine;

[System.Serializable]
public class EnemyD41Controller : EnemyMainController {

    /// <summary>
    /// Mirrors the last value sent to SwitchArmament, so each switch is sent once per crossing.
    /// </summary>
    private bool isJugglerActive;

    #region インターフェイス
    //初期化処理
    public override void StartControll() {
        isJugglerActive = false;
    }
    //メインの制御処理
    public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
        if (theTargetDistance < 100) {
            itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)EnemyNavigatorMode.SHOOTING1);
        } else {
            if (0 <= itsProwlRange) {
                itsNavigator.PatrolAround(-1);
            } else {
                itsNavigator.GoFree();
            }
        }
        // Example: a distance of 25.5 after 24 keeps armament on; it goes off only once the
        // distance passes 26.
        if (isJugglerActive) {
            if (26 < theTargetDistance) {
                itsArmSwitcher.SwitchArmament(false);
                isJugglerActive = false;
            }
        } else {
            if (theTargetDistance < 25) {
                itsArmSwitcher.SwitchArmament(true);
                isJugglerActive = true;
            }
        }
    }
    public override int GetEnemyId() { return 41; }
    #endregion

    public override void Main() {
    }

}
