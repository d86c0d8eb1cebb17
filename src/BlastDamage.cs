/*
 * Particle-collision damage that pushes a blast hit on any struck object that has a
 * DamageDetector, aimed from this emitter toward the target. The hit strength is the base power
 * scaled by a clamped power rate and a luck factor, and it is recomputed whenever either setter
 * runs.
 */
using UnityEngine;
using System;

[Serializable]
public class BlastDamage : MonoBehaviour
{
    public float itsPower;

    Transform itsTransform;
    float itsPowerRate;
    float itsLuckShift;
    float itsActualPower;

    public virtual void Awake()
    {
        itsTransform = transform;
        itsPowerRate = 1;
        itsLuckShift = 1;
        itsActualPower = itsPower;
    }

    public virtual void OnParticleCollision(GameObject theTarget)
    {
        DamageDetector theDetector;
        theDetector = (DamageDetector)theTarget.GetComponent(typeof(DamageDetector));
        if (theDetector)
            theDetector.HitBlast(itsActualPower * (theTarget.transform.position - itsTransform.position).normalized, 0);
    }

    public virtual void SetPowerRate(float theValue)
    {
        itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10);
        // Example: power 10, rate 2 and luck 25 give 10 * 2 * 1.25 = 25.
        itsActualPower = itsPower * itsPowerRate * itsLuckShift;
    }

    public virtual void SetLuckLevel(int theLevel)
    {
        // Each luck point adds one percent, so level 25 gives 1.25, and a negative level lowers
        // the power.
        itsLuckShift = 1 + theLevel * 0.01f;
        itsActualPower = itsPower * itsPowerRate * itsLuckShift;
    }
}
