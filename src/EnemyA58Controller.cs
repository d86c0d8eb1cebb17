/*
 * Runs a chase that switches between SHOOTING2 and ESCAPE by distance, firing under 30 in either
 * mode while the target is under 300 away. Phase 0 moves to 1 on the first near call. Phase 1
 * flees once the target is under 15, and phase 2 resumes shooting once it is beyond 50. Leaving
 * the 300 range cancels an escape before prowling or going free. LifeCritical sets phase 3, which
 * no case matches, so its NORMAL mode then stays fixed.
 */
using UnityEngine;

[System.Serializable]
public class EnemyA58Controller : EnemyMainController {

    private EnemyNavigatorMode itsAttackMode;
    private int itsAttackPhase;

    #region インターフェイス
    //初期化処理
    public override void StartControll() {
        itsAttackMode = EnemyNavigatorMode.SHOOTING2;
        itsAttackPhase = 0;
    }
    //メインの制御処理
    public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
        if (theTargetDistance < 300) {
            // Example: at 14 in phase 1 it turns to ESCAPE, keeps fleeing at 30, and returns to
            // SHOOTING2 only past 50; the gap stops it flipping every frame.
            switch (itsAttackPhase) {
            case 1:
                if (theTargetDistance < 15) {
                    itsAttackMode = EnemyNavigatorMode.ESCAPE;
                    itsAttackPhase = 2;
                }
                break;
            case 2:
                if (50 < theTargetDistance) {
                    itsAttackMode = EnemyNavigatorMode.SHOOTING2;
                    itsAttackPhase = 1;
                }
                break;
            case 0:
                itsAttackPhase = 1;
                break;
            }
            itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)itsAttackMode);
            if (theTargetDistance < 30) {
                itsGunner.FireDirection(theTargetAngle, theTargetDistance, theTargetSpeed);
            }
        } else {
            // Only an escape is undone here, so phase 1 or 3 and their modes carry over a trip out
            // of range.
            if (itsAttackPhase == 2) {
                itsAttackMode = EnemyNavigatorMode.SHOOTING2;
                itsAttackPhase = 1;
            }
            if (0 <= itsProwlRange) {
                itsNavigator.ProwlAround();
            } else {
                itsNavigator.GoFree();
            }
        }
    }
    //ライフクリティカル
    public override void LifeCritical() {
        itsAttackMode = EnemyNavigatorMode.NORMAL;
        itsAttackPhase = 3;
    }
    public override int GetEnemyId() { return 58; }
    #endregion

    public override void Main() {
    }

}
