/*
 * On the frame after it starts, spawns stones around this object's position. Each of five evenly
 * spaced unit directions has an 80% chance of getting a stone, and each stone is pushed outward
 * with a randomized force.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class RockExplosionAction : MonoBehaviour
{
  public GameObject itsStone;
  public static Vector3[] itsOffset;
  
  public IEnumerator Start()
  {
    Vector3 thePosition;
    int theIndex;
    // The table is static, so the first instance builds it and every later instance shares it.
    if (itsOffset == null)
    {
      itsOffset = new Vector3[5];
      itsOffset[0] = new Vector3(0, 1, 0);
      itsOffset[1] = new Vector3(0.951f, 0.309f, 0);
      itsOffset[2] = new Vector3(0.588f, -0.809f, 0);
      itsOffset[3] = new Vector3(-0.588f, -0.809f, 0);
      itsOffset[4] = new Vector3(-0.951f, 0.309f, 0);
    }
    yield return null;
    thePosition = transform.position;
    for (theIndex = 0; theIndex < 5; theIndex++)
    {
      if (UnityEngine.Random.value < 0.8f)
      {
        // The stone's force is its direction plus a random point in the unit circle, times 500,
        // cast to 2D.
        GameObject theStone = (GameObject) Instantiate(itsStone, thePosition + itsOffset[theIndex], Quaternion.identity);
        ((ThrustMotor) theStone.GetComponent(typeof(ThrustMotor))).AddExternalForce((Vector2)((itsOffset[theIndex] + (Vector3)UnityEngine.Random.insideUnitCircle) * 500));
      }
    }
  }
}
