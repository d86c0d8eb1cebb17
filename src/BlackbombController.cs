/*
 * Spawns a warhead under this bomb, sets up its navigator and the warhead's two fire emitters,
 * then keeps the navigator idle. Start runs as a coroutine: it parents the warhead, copies the
 * bomb's layer onto every child, waits a frame, hands the navigator this object's ThrustMotor,
 * waits another frame, then pushes the stored shell and luck levels into both CompositeDamage
 * components. SetShellLevel has to be called before that last step, or both levels stay at 0.
 */
using System.Collections;
using UnityEngine;
using System;

[Serializable]
public class BlackbombController : MonoBehaviour
{
    public GameObject itsWarhead;

    EnemyNavigator itsNavigator;
    int itsShellLebel;
    int itsLuckLevel;
    bool isShellActive;

    public virtual void Awake()
    {
        itsNavigator = (EnemyNavigator)GetComponent(typeof(EnemyNavigator));
        isShellActive = false;
    }

    public virtual IEnumerator Start()
    {
        Transform[] theTransforms;
        Transform theTransform;
        GameObject theWarhead;
        CompositeDamage theCompositeDamage;
        theTransform = transform;
        theWarhead = (GameObject)Instantiate(itsWarhead, theTransform.position, theTransform.rotation);
        theWarhead.transform.parent = theTransform;
        // The true argument also returns inactive children, and the result includes the bomb
        // itself, so the new warhead's whole hierarchy ends up on the bomb's layer.
        theTransforms = GetComponentsInChildren<Transform>(true);
        if (theTransforms != null)
        {
            foreach (Transform theChild in theTransforms)
            {
                theChild.gameObject.layer = gameObject.layer;
            }
        }
        yield return null;
        itsNavigator.SetupComponents((ThrustMotor)GetComponent(typeof(ThrustMotor)), null);
        yield return null;
        theCompositeDamage = (CompositeDamage)theWarhead.transform.Find("FireEmitter1").GetComponent(typeof(CompositeDamage));
        // If SetShellLevel was never called, this passes 0, which CompositeDamage clamps up to a
        // rate of 0.5.
        theCompositeDamage.SetPowerRate(itsShellLebel);
        theCompositeDamage.SetLuckLevel(itsLuckLevel);
        theCompositeDamage = (CompositeDamage)theWarhead.transform.Find("FireEmitter2").GetComponent(typeof(CompositeDamage));
        theCompositeDamage.SetPowerRate(itsShellLebel);
        theCompositeDamage.SetLuckLevel(itsLuckLevel);
        // Update starts idling the navigator only from this point on.
        isShellActive = true;
    }

    public virtual void Update()
    {
        if (isShellActive)
            itsNavigator.GoIdle();
    }

    public virtual void SetShellLevel(int theLevel, int theLuck)
    {
        itsShellLebel = theLevel;
        itsLuckLevel = theLuck;
    }
}
