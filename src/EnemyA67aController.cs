/*
 * Controls a body that holds two child parts found by name. It chases in SHOOTING3 mode under 300
 * and prowls or goes free beyond that. Once either child object is destroyed or ImpactOccurred has
 * been called, the next MainControll asks LifeManager to self-destroy. After that, isBodyLost
 * stops any later call from acting.
 */
using UnityEngine;

[System.Serializable]
public class EnemyA67aController : EnemyMainController {

    private GameObject itsBodyL;
    private GameObject itsBodyR;
    private bool isImpactOccurred;
    private bool isBodyLost;

    #region インターフェイス
    //初期化処理
    public override void StartControll() {
        // Find needs these exact child names under itsTransform; if one is missing, Find returns
        // null and reading .gameObject throws.
        itsBodyL = itsTransform.Find("EnemyA67bL").gameObject;
        itsBodyR = itsTransform.Find("EnemyA67bR").gameObject;
        isImpactOccurred = false;
        isBodyLost = false;
    }
    //メインの制御処理
    public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
        if (!isBodyLost) {
            // A destroyed GameObject converts to false, so losing either child sends control to
            // the else branch.
            if (itsBodyL && itsBodyR && !isImpactOccurred) {
                if (theTargetDistance < 300) {
                    itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)EnemyNavigatorMode.SHOOTING3);
                } else {
                    if (0 <= itsProwlRange) {
                        itsNavigator.ProwlAround();
                    } else {
                        itsNavigator.GoFree();
                    }
                }
            } else {
                // Set before SelfDestroy so the destroy request is made only once.
                isBodyLost = true;
                GetComponent<LifeManager>().SelfDestroy();
            }
        }
    }
    //衝撃発生
    public override void ImpactOccurred() {
        isImpactOccurred = true;
    }
    public override int GetEnemyId() { return 67; }
    #endregion

    public override void Main() {
    }

}
