/*
 * Drives the enemy on each MainControll call from target distance, camera distance and a phase
 * flag that only moves forward. In phase 0, under 100 it flies by, and farther out it turns right
 * while the camera is under 50 away. Once the target comes within 50, phase 1 uses SHOOTING3
 * movement and fires under 30, and prowls or idles at 100 or more.
 */
using UnityEngine;

[System.Serializable]
public class EnemyA22Controller : EnemyMainController {

    /// <summary>
    /// 0 until the target first comes within 50, then 1; only StartControll sets it back to 0.
    /// </summary>
    private int itsAttackPhase;

    #region インターフェイス
    //初期化処理
    public override void StartControll() {
        itsAttackPhase = 0;
    }
    //メインの制御処理
    public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
        if (theTargetDistance < 100) {
            if (itsAttackPhase > 0) {
                itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)EnemyNavigatorMode.SHOOTING3);
                if (theTargetDistance < 30) {
                    itsGunner.FireDirection(theTargetAngle, theTargetDistance, theTargetSpeed);
                }
            } else {
                itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)EnemyNavigatorMode.FLYBY);
                if (theTargetDistance < 50) {
                    itsAttackPhase = 1;
                }
            }
        } else {
            if (itsAttackPhase > 0) {
                if (0 <= itsProwlRange) {
                    itsNavigator.ProwlAround();
                } else {
                    itsNavigator.GoIdle();
                }
            } else {
                if (theCameraDistance < 50) {
                    itsNavigator.TurnRight();
                } else {
                    itsNavigator.GoIdle();
                }
            }
        }
    }
    public override int GetEnemyId() { return 22; }
    #endregion

    public override void Main() {
    }

}
