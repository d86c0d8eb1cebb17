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
        var theDetector = default(DamageDetector);
        theDetector = (DamageDetector)theTarget.GetComponent(typeof(DamageDetector));
        if (theDetector)
            theDetector.HitForce(itsPower * itsTransform.up, 0);
    }
}
