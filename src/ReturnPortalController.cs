/*
 * Runs a timed portal sequence when OpenPortal is called. It spawns an effect as a child of this
 * object, broadcasts PortalActivated through the root hierarchy, and moves the root to z = 100.
 * Once the effect object is gone, it sends PortalClosed to the root and destroys it.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class ReturnPortalController : MonoBehaviour
{
  public GameObject itsEffect;
  private Transform itsTransform;
  private Transform itsRootTransform;
  
  public void Awake()
  {
    itsTransform = transform;
    itsRootTransform = itsTransform.root;
  }
  
  public bool OpenPortal()
  {
    // Returns at once; the sequence continues over later frames.
    StartCoroutine(PortalSequence());
    return true;
  }

  private IEnumerator PortalSequence()
  {
    GameObject theEffectInstance;
    theEffectInstance = ((GameObject) Instantiate(itsEffect, itsTransform.position - Vector3.forward, Quaternion.identity));
    theEffectInstance.transform.parent = itsTransform;
    yield return new WaitForSeconds(1f);
    // DontRequireReceiver lets objects that have no PortalActivated handler be skipped without an
    // error.
    itsRootTransform.BroadcastMessage("PortalActivated", SendMessageOptions.DontRequireReceiver);
    yield return null;
    Vector3 theRootPosition = itsRootTransform.position;
    theRootPosition.z = 100;
    itsRootTransform.position = theRootPosition;
    Vector3 theEffectPosition = theEffectInstance.transform.localPosition;
    theEffectPosition.z = -101;
    theEffectInstance.transform.localPosition = theEffectPosition;
    // After this pause, the next loop waits each frame until the effect object is destroyed,
    // because a destroyed object tests false.
    yield return new WaitForSeconds(0.95f);
    while (theEffectInstance) yield return null;
    yield return null;
    itsRootTransform.SendMessage("PortalClosed");
    Destroy(itsRootTransform.gameObject);
  }
}
