/*
 * Runs a five-phase attack state machine plus an armament toggle driven by distance. Phase 0 idles
 * until the target is under 100. Phase 1 flies by, dropping back beyond 150 or moving on when the
 * target is under 25 and within 30 degrees. Phase 2 shoots, and once its 5-second hold has passed
 * with the target under 40, it turns toward the target in phase 3 or 4 until the angle is back
 * within 30. Beyond 300, phases 2 to 4 return to 0.
 */
using UnityEngine;

[System.Serializable]
public class EnemyD60Controller : EnemyMainController {

    private int itsAttackPhase;
    private float itsPhaseLimit;
    /// <summary>
    /// Independent of the phase: on under 29.5, off above 30.5.
    /// </summary>
    private bool isAttractorActive;

    #region インターフェイス
    //初期化処理
    public override void StartControll() {
        itsAttackPhase = 0;
        itsPhaseLimit = float.PositiveInfinity;
        isAttractorActive = false;
    }
    //メインの制御処理
    public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
        switch (itsAttackPhase) {
        case 0:
            itsNavigator.GoIdle();
            if (theTargetDistance < 100) {
                itsAttackPhase = 1;
            }
            break;
        case 1:
            // The gap between 100 and 150 keeps it from flipping between idle and flyby.
            itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)EnemyNavigatorMode.FLYBY);
            if (150 < theTargetDistance) {
                itsAttackPhase = 0;
            } else {
                if ((theTargetDistance < 25) && (30 > Mathf.Abs(theTargetAngle))) {
                    itsAttackPhase = 2;
                    itsPhaseLimit = Time.time + 5;
                }
            }
            break;
        case 2:
            itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)EnemyNavigatorMode.SHOOTING1);
            if (300 < theTargetDistance) {
                itsAttackPhase = 0;
            } else {
                if ((theTargetDistance < 40) && (itsPhaseLimit < Time.time)) {
                    // Example: an angle of 12 picks phase 3 and TurnLeft, and -12 picks phase 4
                    // and TurnRight; the hold counts from entering phase 2.
                    itsAttackPhase = (0 < theTargetAngle) ? 3 : 4;
                }
            }
            break;
        case 3:
            itsNavigator.TurnLeft();
            if (300 < theTargetDistance) {
                itsAttackPhase = 0;
            } else {
                if (30 > Mathf.Abs(theTargetAngle)) {
                    itsAttackPhase = 2;
                    itsPhaseLimit = Time.time + 5;
                }
            }
            break;
        case 4:
            itsNavigator.TurnRight();
            if (300 < theTargetDistance) {
                itsAttackPhase = 0;
            } else {
                if (30 > Mathf.Abs(theTargetAngle)) {
                    itsAttackPhase = 2;
                    itsPhaseLimit = Time.time + 5;
                }
            }
            break;
        default:
            break;
        }
        if (isAttractorActive) {
            if (30.5f < theTargetDistance) {
                itsArmSwitcher.SwitchArmament(false);
                isAttractorActive = false;
            }
        } else {
            if (theTargetDistance < 29.5f) {
                itsArmSwitcher.SwitchArmament(true);
                isAttractorActive = true;
            }
        }
    }
    public override int GetEnemyId() { return 60; }
    #endregion

    public override void Main() {
    }

}
