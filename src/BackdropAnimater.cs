/*
 * Scrolls this object's material texture vertically, wrapping once every 120 seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class BackdropAnimater : MonoBehaviour
{
  private Material itsMaterial;
  
  public void Awake()
  {
    itsMaterial = renderer.material;
  }
  
  public void Update()
  {
    // Repeat keeps the offset in [0, 1): at 60 seconds it is 0.5.
    float theOffset = Mathf.Repeat(Time.time / 120, 1);
    Vector2 theTextureOffset = itsMaterial.mainTextureOffset;
    theTextureOffset.y = theOffset;
    itsMaterial.mainTextureOffset = theTextureOffset;
  }
}
