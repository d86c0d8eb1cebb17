/*
 * Each physics step, rotates this transform about z by the negated change in its z angle since the
 * last recorded reading, until LifeEnding stops it.
 */
using System;
using UnityEngine;

[Serializable]
public class RotationCanceler : MonoBehaviour
{
  private Transform itsTransform;
  private float itsLastRotation;
  private bool isCancelerActive;
  
  public void Awake()
  {
    itsTransform = transform;
    itsLastRotation = itsTransform.eulerAngles.z;
    isCancelerActive = true;
  }
  
  public void FixedUpdate()
  {
    float theRotation;
    if (isCancelerActive)
    {
      theRotation = itsTransform.eulerAngles.z;
      // The change is wrapped into -180..180 and negated: last 350, now 10 gives Repeat(880, 360)
      // - 180 = -20.
      itsTransform.Rotate(0, 0, Mathf.Repeat(540 - (theRotation - itsLastRotation), 360) - 180);
      itsLastRotation = theRotation;
    }
  }
  
  public void LifeEnding()
  {
    isCancelerActive = false;
  }
}
