/*
 * Particle-collision damage for a fireball: each struck object with a DamageDetector takes a
 * radius hit, and an impact effect is spawned where the emitter's forward ray meets that object.
 * The effect template is a child named HitEmitter that Start looks up, so collisions rely on Start
 * having run. Power follows the same clamped rate and luck scaling as the other damage scripts.
 */
using UnityEngine;
using System;

[Serializable]
public class FireballDamage : MonoBehaviour
{
    public float itsPower;

    Transform itsTransform;
    GameObject itsHitEmitter;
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

    public virtual void Start()
    {
        itsHitEmitter = itsTransform.Find("HitEmitter").gameObject;
    }

    public virtual void OnParticleCollision(GameObject theTarget)
    {
        DamageDetector theDetector;
        RaycastHit[] theHits;
        int i;
        Vector3 theVector;
        theDetector = (DamageDetector)theTarget.GetComponent(typeof(DamageDetector));
        if (theDetector)
            theDetector.HitRadius(itsActualPower * (theTarget.transform.position - itsTransform.position).normalized, 0, false);
        
        // Casts up to 36 units along the emitter's up axis to find a surface point on the struck
        // object.
        theHits = Physics.RaycastAll(itsTransform.position, itsTransform.up, 36);
        if (0 < theHits.Length)
            for (i = theHits.Length - 1; 0 <= i; i--) 
                if (theHits[i].collider.gameObject == theTarget)
                {
                    // Lifts the effect 0.3 units off the surface along its normal.
                    theVector = theHits[i].point + theHits[i].normal * 0.3f;
                    ((GameObject)Instantiate(itsHitEmitter, theVector, Quaternion.identity)).particleEmitter.emit = true;
                    break;
                }
    }

    public virtual void SetPowerRate(float theValue)
    {
        itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10);
        itsActualPower = itsPower * itsPowerRate * itsLuckShift;
    }

    public virtual void SetLuckLevel(int theLevel)
    {
        itsLuckShift = 1 + theLevel * 0.01f;
        itsActualPower = itsPower * itsPowerRate * itsLuckShift;
    }
}
