/*
 * Runs a timed four-phase attack cycle while the target is under 300 away. Phase 0 flies by until
 * the target is under 20. Phase 1 turns to ESCAPE when the distance starts growing, drops under
 * 15, or 10 seconds pass. Phase 2 holds the escape briefly. Phase 3 then switches armament on and
 * keeps its distance for 10 seconds before the cycle resets to phase 0. Leaving the 300 range in
 * any phase also turns armament off and resets.
 */
using UnityEngine;

[System.Serializable]
public class EnemyB77Controller : EnemyMainController {

    private EnemyNavigatorMode itsAttackMode;
    private int itsAttackPhase;
    /// <summary>
    /// Distance seen on the previous phase 1 call; 300 is the value before any such call.
    /// </summary>
    private float itsDistance;
    /// <summary>
    /// Time.time deadline for the current phase; PositiveInfinity means no deadline.
    /// </summary>
    private float itsPhaseLimit;

    #region インターフェイス
    //初期化処理
    public override void StartControll() {
        itsAttackMode = EnemyNavigatorMode.FLYBY;
        itsAttackPhase = 0;
        itsDistance = 300;
        itsPhaseLimit = float.PositiveInfinity;
    }
    //メインの制御処理
    public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
        if (theTargetDistance < 300) {
            switch (itsAttackPhase) {
            case 1:
                // Growth of up to 20 units per second is allowed; at 0.02 s per frame the distance
                // may rise by 0.4 before it counts as moving away. This early exit holds the
                // escape for 0.1 s, while the timeout path holds it for 0.5 s.
                if (itsDistance < theTargetDistance - 20 * Time.deltaTime || theTargetDistance < 15) {
                    itsAttackMode = EnemyNavigatorMode.ESCAPE;
                    itsAttackPhase = 2;
                    itsPhaseLimit = Time.time + 0.1f;
                } else {
                    if (itsPhaseLimit < Time.time) {
                        itsAttackMode = EnemyNavigatorMode.ESCAPE;
                        itsAttackPhase = 2;
                        itsPhaseLimit = Time.time + 0.5f;
                    } else {
                        // Updated only when staying in phase 1, so each check compares against the
                        // previous call.
                        itsDistance = theTargetDistance;
                    }
                }
                break;
            case 2:
                if (itsPhaseLimit < Time.time) {
                    itsArmSwitcher.SwitchArmament(true);
                    itsAttackMode = EnemyNavigatorMode.DISTANCE;
                    itsAttackPhase = 3;
                    itsPhaseLimit = Time.time + 10;
                }
                break;
            case 3:
                if (itsPhaseLimit < Time.time) {
                    itsArmSwitcher.SwitchArmament(false);
                    itsAttackMode = EnemyNavigatorMode.FLYBY;
                    itsAttackPhase = 0;
                    itsDistance = theTargetDistance;
                    itsPhaseLimit = float.PositiveInfinity;
                }
                break;
            // Covers phase 0 and any other value.
            default:
                if (theTargetDistance < 20) {
                    itsAttackPhase = 1;
                    itsPhaseLimit = Time.time + 10;
                }
                break;
            }
            itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)itsAttackMode);
        } else { 
            if (itsAttackPhase > 0) {
                itsArmSwitcher.SwitchArmament(false);
                itsAttackMode = EnemyNavigatorMode.FLYBY;
                itsAttackPhase = 0;
                itsDistance = 300;
                itsPhaseLimit = float.PositiveInfinity;
            }
            if (0 <= itsProwlRange) {
                itsNavigator.ProwlAround();
            } else {
                itsNavigator.GoFree();
            }
        }
    }
    public override int GetEnemyId() { return 77; }
    #endregion

    public override void Main() {
    }

}
