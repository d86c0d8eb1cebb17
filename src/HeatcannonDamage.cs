/*
 * Particle-collision damage that gives each struck object with a DamageDetector both a radius hit
 * and a blast hit, then spawns a copy of the child HitEmitter on the target's surface that does
 * its own splash through RadiusDamage and plays a sound. Both hit strengths share one rate clamped
 * to 0.5–10 and one luck factor. The rate is forwarded to the template and to each copy, but luck
 * is not. Start must find the template before collisions arrive.
 */
using UnityEngine;
using System;

[Serializable]
public class HeatcannonDamage : MonoBehaviour
{
    public float itsRadiusPower;
    public float itsBlastPower;

    Transform itsTransform;
    GameObject itsHitEmitter;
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

    public virtual void Start()
    {
        itsHitEmitter = itsTransform.Find("HitEmitter").gameObject;
    }

    public virtual void OnParticleCollision(GameObject theTarget)
    {
        Vector3 theCenter;
        DamageDetector theDetector;
        Vector3 theVector;
        RaycastHit[] theHits;
        int i;
        Vector3 thePosition;
        GameObject theEmitter;
        theCenter = itsTransform.position;
        theDetector = theTarget.GetComponent<DamageDetector>();
        if (theDetector)
        {
            // Both hits use this single direction, so each one points straight from the emitter's
            // center to the target.
            theVector = (theTarget.transform.position - theCenter).normalized;
            theDetector.HitRadius(itsActualRadius * theVector, 0, false);
            theDetector.HitBlast(itsActualBlast * theVector, 0);
        }
        // Casts 50 units along up and uses the last-indexed hit on the target for the effect
        // position.
        theHits = Physics.RaycastAll(theCenter, itsTransform.up, 50);
        if (0 < theHits.Length)
            for (i = theHits.Length - 1; 0 <= i; i--)
                if (theHits[i].collider.gameObject == theTarget)
                {
                    // 0.3 units out along the normal keeps the spawned effect clear of the
                    // surface.
                    thePosition = theHits[i].point + theHits[i].normal * 0.3f;
                    theEmitter = (GameObject)Instantiate(itsHitEmitter, thePosition, Quaternion.identity);
                    // The copy's splash gets the rate at the moment of impact.
                    theEmitter.GetComponent<RadiusDamage>().SetPowerRate(itsPowerRate);
                    theEmitter.audio.Play();
                    theEmitter.particleEmitter.emit = true;
                    break;
                }
    }

    public virtual void SetPowerRate(float theValue)
    {
        itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10);
        itsActualRadius = itsRadiusPower * itsPowerRate * itsLuckShift;
        itsActualBlast = itsBlastPower * itsPowerRate * itsLuckShift;
        // Once Start has found the template, later copies also start with this rate.
        if (itsHitEmitter)
            itsHitEmitter.GetComponent<RadiusDamage>().SetPowerRate(itsPowerRate);
    }

    public virtual void SetLuckLevel(int theLevel)
    {
        itsLuckShift = 1 + theLevel * 0.01f;
        // Luck scales both hits here but never reaches the splash.
        itsActualRadius = itsRadiusPower * itsPowerRate * itsLuckShift;
        itsActualBlast = itsBlastPower * itsPowerRate * itsLuckShift;
    }
}
