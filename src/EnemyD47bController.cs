/*
 * Does nothing until DockingAction reports undocking. On undock it loosens a child's hinge joint,
 * shows one petal, destroys the other and sets a wait of about one second. Phase 1 then goes free
 * until the target angle is within 75 or the wait ends. Phase 2 chases in SHOOTING1 mode and
 * switches armament on inside 7 and off at 7 or more.
 */
using UnityEngine;

[System.Serializable]
public class EnemyD47bController : EnemyMainController {

    /// <summary>
    /// 0 before undocking, when MainControll does nothing; 1 while waiting; 2 while attacking.
    /// </summary>
    private int itsDockPhase;
    /// <summary>
    /// Time.time after which phase 1 ends even if the target angle stays at 75 or more.
    /// </summary>
    private float itsWaightTime;
    private bool isWhiskerbeamActive;

    #region インターフェイス
    //初期化処理
    public override void StartControll() {
        itsDockPhase = 0;
        isWhiskerbeamActive = false;
    }
    //メインの制御処理
    public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
        switch (itsDockPhase) {
        case 2:
            itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)EnemyNavigatorMode.SHOOTING1);
            // There is no gap here: at exactly 7 armament turns off; the flag only stops repeated
            // switch calls.
            if (theTargetDistance < 7) {
                if (!isWhiskerbeamActive) {
                    itsArmSwitcher.SwitchArmament(true);
                    isWhiskerbeamActive = true;
                }
            } else {
                if (isWhiskerbeamActive) {
                    itsArmSwitcher.SwitchArmament(false);
                    isWhiskerbeamActive = false;
                }
            }
            break;
        case 1:
            itsNavigator.GoFree();
            if (75 > Mathf.Abs(theTargetAngle)) {
                itsDockPhase = 2;
            } else {
                if (itsWaightTime < Time.time) {
                    itsDockPhase = 2;
                }
            }
            break;
        }
    }
    //ドッキング処理
    public override void DockingAction(bool theStatus) {
        Transform theDocker;
        Transform thePetalA;
        HingeJoint theHingeJoint;

        if (!theStatus) {
            itsDockPhase = 1;
            theDocker = itsTransform.Find("D47b");
            thePetalA = theDocker.Find("D47PetalA");
            theHingeJoint = theDocker.hingeJoint;
            thePetalA.renderer.enabled = true;
            // HingeJoint.spring and limits are struct values, so each is edited and then assigned
            // back for the joint to use it.
            var theSpring = theHingeJoint.spring;
            theSpring.spring = 2;
            theHingeJoint.spring = theSpring;
            var theLimits = theHingeJoint.limits;
            theLimits.min = -30;
            theLimits.max = 30;
            theHingeJoint.limits = theLimits;
            Destroy(theDocker.Find("D47PetalB").gameObject);
            // Random wait of 0.9 to 1.1 seconds from now.
            itsWaightTime = Time.time + Random.Range(0.9f, 1.1f);
        }
    }
    public override int GetEnemyId() { return 47; }
    #endregion

    public override void Main() {
    }

}
