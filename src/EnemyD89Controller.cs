/*
 * Switches armament on at start, then chases in a stored mode that alternates between NORMAL and
 * ESCAPE while the target is under 300 away. In phase 0, beyond 35 it rearms a 1-second deadline,
 * and a new closest distance rearms a 5 to 10 second one. If neither happens before the deadline,
 * it escapes. ImpactOccurred also starts a 1.2 to 1.7 second escape. When an escape's deadline
 * passes, it returns to NORMAL with a 5-second deadline.
 */
using UnityEngine;

[System.Serializable]
public class EnemyD89Controller : EnemyMainController {

    private EnemyNavigatorMode itsAttackMode;
    private int itsAttackPhase;
    private float itsDistance;
    private float itsPhaseLimit;

    #region インターフェイス
    //初期化処理
    public override void StartControll() {
        itsAttackMode = EnemyNavigatorMode.NORMAL;
        itsAttackPhase = 0;
        itsDistance = 300;
        itsPhaseLimit = float.PositiveInfinity;
        itsArmSwitcher.SwitchArmament(true);
    }
    //メインの制御処理
    public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
        if (theTargetDistance < 300) {
            if (itsAttackPhase > 0) {
                if (itsPhaseLimit < Time.time) {
                    itsAttackMode = EnemyNavigatorMode.NORMAL;
                    itsAttackPhase = 0;
                    itsDistance = theTargetDistance;
                    itsPhaseLimit = Time.time + 5;
                }
            } else {
                if (35 < theTargetDistance) {
                    itsDistance = theTargetDistance;
                    itsPhaseLimit = Time.time + 1;
                }
                else if (theTargetDistance < itsDistance) {
                    itsDistance = theTargetDistance;
                    // The int overload of Random.Range excludes the maximum, so this adds 5 to 9
                    // whole seconds.
                    itsPhaseLimit = Time.time + Random.Range(5, 10);
                }
                else {
                    // Reached within 35 when the target came no closer than before, meaning it
                    // held or widened the gap.
                    if (itsPhaseLimit < Time.time) {
                        itsAttackMode = EnemyNavigatorMode.ESCAPE;
                        itsAttackPhase = 1;
                        itsPhaseLimit = Time.time + Random.Range(1.5f, 2.5f);
                    }
                }
            }
            itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)itsAttackMode);
        } else {
            // Out of range the phase and deadline are left as they are, so a running escape
            // resumes on return.
            if (0 <= itsProwlRange) {
                itsNavigator.ProwlAround();
            } else {
                itsNavigator.GoFree();
            }
        }
    }
    //衝撃発生
    public override void ImpactOccurred() {
        if (itsAttackPhase == 0) {
            itsAttackMode = EnemyNavigatorMode.ESCAPE;
            itsAttackPhase = 1;
            itsPhaseLimit = Time.time + Random.Range(1.2f, 1.7f);
        }
    }
    public override int GetEnemyId() { return 89; }
    #endregion

    public override void Main() {
    }

}
