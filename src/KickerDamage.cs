/*
 * Particle-collision pusher that applies a fixed force to each struck object with a
 * DamageDetector. The force points along the emitter's up axis instead of toward the target, and
 * it has no rate or luck scaling.
 */
using UnityEngine;
using System;

[Serializable]
public class KickerDamage : MonoBehaviour
{
    public float itsPower;

    Transform itsTransform;

    public virtual void Awake()
    {
        itsTransform = transform;
    }

    public virtual void OnParticleCollision(GameObject theTarget)
    {
        DamageDetector theDetector;
        theDetector = (DamageDetector)theTarget.GetComponent(typeof(DamageDetector));
        if (theDetector)
            theDetector.HitForce(itsPower * itsTransform.up, 0);
    }
}
