/*
 * Builds a ring of five hinge-jointed petals as children of the body at start. It chases in
 * SHOOTING1 mode under 250 and prowls or goes free beyond that. As soon as any of the five petal
 * objects is destroyed, the next MainControll asks LifeManager to self-destroy. isBodyLost keeps
 * that request from repeating.
 */
using UnityEngine;

[System.Serializable]
public class EnemyD47aController : EnemyMainController {

    /// <summary>
    /// Prefab instantiated for each petal; it needs a HingeJoint, since its connectedBody is set
    /// below.
    /// </summary>
    public GameObject itsPetal;
    private GameObject[] itsPetalInstance;
    private bool isBodyLost;

    #region インターフェイス
    //初期化処理
    public override void StartControll() {
        Rigidbody theParentBody;
        GameObject theChildPetal;
        int theIndex;

        // This object's own Rigidbody, which anchors every petal's hinge.
        theParentBody = rigidbody;

        itsPetalInstance = new GameObject[5];

        // Indices 4 to 1 are rotated by 288, 216, 144 and 72 degrees about the body around
        // -forward; index 0 below keeps 0, so the five sit 72 degrees apart.
        for (theIndex = 4; theIndex > 0; theIndex--) {
            // Each petal starts 1.5 units above the body before it is rotated.
            theChildPetal = (GameObject)Instantiate(itsPetal, itsTransform.position + Vector3.up * 1.5f, Quaternion.identity);
            theChildPetal.transform.RotateAround(itsTransform.position, -Vector3.forward, (theIndex * 72));
            theChildPetal.transform.parent = itsTransform;
            theChildPetal.hingeJoint.connectedBody = theParentBody;
            itsPetalInstance[theIndex] = theChildPetal;
        }
        theChildPetal = (GameObject)Instantiate(itsPetal, itsTransform.position + Vector3.up * 1.5f, Quaternion.identity);
        theChildPetal.transform.parent = itsTransform;
        theChildPetal.hingeJoint.connectedBody = theParentBody;
        itsPetalInstance[0] = theChildPetal;

        isBodyLost = false;
    }
    //メインの制御処理
    public override void MainControll(float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance) {
        if (theTargetDistance < 250) {
            itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)EnemyNavigatorMode.SHOOTING1);
        } else {
            if (0 <= itsProwlRange) {
                itsNavigator.ProwlAround();
            } else {
                itsNavigator.GoFree();
            }
        }
        if (!isBodyLost) {
            // A destroyed GameObject converts to false, so losing any single petal triggers the
            // self-destroy.
            if (!itsPetalInstance[0] || !itsPetalInstance[1] || !itsPetalInstance[2] || !itsPetalInstance[3] || !itsPetalInstance[4]) {
                isBodyLost = true;
                ((LifeManager)GetComponent(typeof(LifeManager))).SelfDestroy();
            }
        }
    }
    public override int GetEnemyId() { return 47; }
    #endregion

    public override void Main() {
    }

}
