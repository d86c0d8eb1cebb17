/*
 * Particle-collision pusher that applies a force hit to any struck object with a DamageDetector,
 * directed from this emitter to the target. Its strength is the base power times a rate clamped to
 * 0.5–10, with no luck factor.
 */
using UnityEngine;
using System;

[Serializable]
public class BlastPressure : MonoBehaviour
{
    public float itsPower;

    Transform itsTransform;
    float itsPowerRate;
    float itsActualPower;

    public virtual void Awake()
    {
        itsTransform = transform;
        itsPowerRate = 1;
        itsActualPower = itsPower;
    }

    public virtual void OnParticleCollision(GameObject theTarget)
    {
        DamageDetector theDetector;
        theDetector = (DamageDetector)theTarget.GetComponent(typeof(DamageDetector));
        if (theDetector)
            theDetector.HitForce(itsActualPower * (theTarget.transform.position - itsTransform.position).normalized, 0);
    }

    public virtual void SetPowerRate(float theValue)
    {
        // For example, 12 becomes 10 and 0.2 becomes 0.5.
        itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10);
        itsActualPower = itsPower * itsPowerRate;
    }
}
