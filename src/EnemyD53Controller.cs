/*
 * Runs a flap animation state machine alongside a plain chase: SHOOTING1 movement under 300,
 * prowling or going free beyond. The first call plays the open clip. When that clip ends, armament
 * is switched on once and the close clip plays. From then on the flap opens when the target is
 * under 27 and closes when it is beyond 28, each only after the previous clip has finished.
 */
using UnityEngine;

[System.Serializable]
public class EnemyD53Controller : EnemyMainController {

    private Animation itsAnimation;
    /// <summary>
    /// 0 not started, 1 first opening, 2 closed, 3 open.
    /// </summary>
    private int itsFlapPhase;

    #region インターフェイス
    //初期化処理
    public override void StartControll() {
        // Needs a child named D53 that carries an Animation component.
        itsAnimation = itsTransform.Find("D53").animation;
        itsFlapPhase = 0;
    }
    //メインの制御処理
    public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
        switch (itsFlapPhase) {
        case 0:
            itsFlapPhase = 1;
            itsAnimation.Play("D53_anim_open");
            break;
        case 1:
            if (!itsAnimation.isPlaying) {
                // This is the only armament switch in the file, and it is never switched off.
                itsArmSwitcher.SwitchArmament(true);
                itsFlapPhase = 2;
                itsAnimation.Play("D53_anim_close");
            }
            break;
        case 2:
            if (!itsAnimation.isPlaying) {
                if (theTargetDistance < 27) {
                    itsFlapPhase = 3;
                    itsAnimation.Play("D53_anim_open");
                }
            }
            break;
        case 3:
            if (!itsAnimation.isPlaying) {
                if (28 < theTargetDistance) {
                    itsFlapPhase = 2;
                    itsAnimation.Play("D53_anim_close");
                }
            }
            break;
        default:
            break;
        }
        if (theTargetDistance < 300) {
            itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)EnemyNavigatorMode.SHOOTING1);
        } else {
            if (0 <= itsProwlRange) {
                itsNavigator.ProwlAround();
            } else {
                itsNavigator.GoFree();
            }
        }
    }
    public override int GetEnemyId() { return 53; }
    #endregion

    public override void Main() {
    }

}
