/*
 * Particle-collision damage for a beam: a radius hit goes to any struck object with a
 * DamageDetector, and a copy of the child HitEmitter is spawned exactly where the beam's ray meets
 * that object. Start must find that child before collisions arrive, and power scales by a rate
 * clamped to 0.5–10 and a luck factor.
 */
using UnityEngine;
using System;

[Serializable]
public class GrainybeamDamage : MonoBehaviour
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
        DamageDetector theDetector = theTarget.GetComponent<DamageDetector>();
        if (theDetector)
            theDetector.HitRadius(itsActualPower * (theTarget.transform.position - itsTransform.position).normalized, 0, false);

        // A 37-unit ray along the beam's up axis, scanned from the last hit backward until it
        // reaches the target's collider.
        RaycastHit[] theHits = Physics.RaycastAll(itsTransform.position, itsTransform.up, 37);
        if (0 < theHits.Length)
            for (int i = theHits.Length - 1; 0 <= i; i--)
                if (theHits[i].collider.gameObject == theTarget)
                {
                    // The effect sits right on the hit point, with no offset along the normal.
                    Vector3 theVector = theHits[i].point;
                    ((GameObject)Instantiate(itsHitEmitter, theVector, Quaternion.identity)).particleEmitter.emit = true;
                    break;
                }
    }

    public virtual void SetPowerRate(float theValue)
    {
        itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10);
        // Example: power 5, rate 4 and luck 0 give 5 * 4 * 1 = 20.
        itsActualPower = itsPower * itsPowerRate * itsLuckShift;
    }

    public virtual void SetLuckLevel(int theLevel)
    {
        itsLuckShift = 1 + theLevel * 0.01f;
        itsActualPower = itsPower * itsPowerRate * itsLuckShift;
    }
}
