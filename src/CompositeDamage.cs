/*
 * Particle-collision damage that lands both a radius hit and a blast hit on each struck object
 * that has a DamageDetector. Both hits point from this emitter toward the target and use separate
 * base powers, which share one rate clamped to 0.5–10 and one luck factor. Either setter
 * recomputes both strengths.
 */
using UnityEngine;
using System;

[Serializable]
public class CompositeDamage : MonoBehaviour
{
    public float itsRadiusPower;
    public float itsBlastPower;

    Transform itsTransform;
    float itsPowerRate;
    float itsLuckShift;
    float itsActualRadius;
    float itsActualBlast;

    public virtual void Awake()
    {
        itsTransform = transform;
        itsPowerRate = 1;
        itsLuckShift = 1;
        itsActualRadius = itsRadiusPower;
        itsActualBlast = itsBlastPower;
    }

    public virtual void OnParticleCollision(GameObject theTarget)
    {
        DamageDetector theDetector;
        Vector3 theVector;
        theDetector = (DamageDetector)theTarget.GetComponent(typeof(DamageDetector));
        if (theDetector)
        {
            // One unit direction serves both hits, so they differ only in size.
            theVector = (theTarget.transform.position - itsTransform.position).normalized;
            theDetector.HitRadius(itsActualRadius * theVector, 0, false);
            theDetector.HitBlast(itsActualBlast * theVector, 0);
        }
    }

    public virtual void SetPowerRate(float theValue)
    {
        itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10);
        // Example: radius 8, rate 2 and luck 10 give 8 * 2 * 1.1 = 17.6.
        itsActualRadius = itsRadiusPower * itsPowerRate * itsLuckShift;
        itsActualBlast = itsBlastPower * itsPowerRate * itsLuckShift;
    }

    public virtual void SetLuckLevel(int theLevel)
    {
        // One percent per luck level: level 10 gives 1.1.
        itsLuckShift = 1 + theLevel * 0.01f;
        itsActualRadius = itsRadiusPower * itsPowerRate * itsLuckShift;
        itsActualBlast = itsBlastPower * itsPowerRate * itsLuckShift;
    }
}
