/*
 * Particle-collision damage that deals a radius hit to each struck object with a DamageDetector,
 * then spawns a copy of the child HitEmitter on the target's surface, which carries its own
 * RadiusDamage and sound. The power rate set here is passed on both to the template and to each
 * spawned copy, so later splash damage scales with it. Start has to find the template before any
 * collision.
 */
using UnityEngine;
using System;

[Serializable]
public class FireburstDamage : MonoBehaviour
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

        // Ray length here is 50 units.
        RaycastHit[] theHits = Physics.RaycastAll(itsTransform.position, itsTransform.up, 50);
        if (0 < theHits.Length)
            for (int i = theHits.Length - 1; 0 <= i; i--)
                if (theHits[i].collider.gameObject == theTarget)
                {
                    Vector3 theVector = theHits[i].point + theHits[i].normal * 0.3f;
                    GameObject theEmitter = (GameObject)Instantiate(itsHitEmitter, theVector, Quaternion.identity);
                    // Each copy gets the current rate directly, even if SetPowerRate ran before
                    // Start found the template.
                    theEmitter.GetComponent<RadiusDamage>().SetPowerRate(itsPowerRate);
                    theEmitter.audio.Play();
                    theEmitter.particleEmitter.emit = true;
                    break;
                }
    }

    public virtual void SetPowerRate(float theValue)
    {
        itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10);
        itsActualPower = itsPower * itsPowerRate * itsLuckShift;
        // Before Start runs, the template is still null, so only the per-copy call in
        // OnParticleCollision carries the rate.
        if (itsHitEmitter)
            ((RadiusDamage)itsHitEmitter.GetComponent(typeof(RadiusDamage))).SetPowerRate(itsPowerRate);
    }

    public virtual void SetLuckLevel(int theLevel)
    {
        itsLuckShift = 1 + theLevel * 0.01f;
        // Luck affects only this script's direct hit and is not passed on to the spawned
        // RadiusDamage.
        itsActualPower = itsPower * itsPowerRate * itsLuckShift;
    }
}
