/*
 * Drives a flare that flies forward, sticks to the first surface its ray meets and then damages
 * whatever it clings to on every physics step. FixedUpdate advances a phase number: 0 records the
 * launcher's velocity, 1 moves it out while still parented and only able to hit layers in the
 * stick mask, 2 flies it free with that velocity fading, 3 chooses between damaging and a short
 * timeout, 4 applies damage and drag each step, and 8 destroys it. SetShellLevel scales the damage
 * without clamping.
 */
using UnityEngine;
using System;

[Serializable]
public class ClingflareController : MonoBehaviour
{
    public float itsSpeed;
    public float itsPower;
    public float itsDrag;
    public float itsAdrag;

    Transform itsTransform;
    AudioSource itsAudioSource;
    ParticleEmitter itsEffectEmitter;
    Vector2 itsInitialVelocity;
    float itsStartTime;
    DamageDetector itsStickTarget;
    ThrustMotor itsStickThrustMotor;
    float itsPowerRate;
    float itsLuckShift;
    float itsActualPower;
    int itsFirePhase;
    int itsStickMask;

    public virtual void Awake()
    {
        itsTransform = transform;
        itsAudioSource = audio;
        itsStickTarget = null;
        itsStickThrustMotor = null;
        itsPowerRate = 1;
        itsLuckShift = 1;
        itsActualPower = itsPower;
        itsFirePhase = 0;
        // Builds a bitmask of layers 11 to 15; when this flare is on layer 11 itself, layer 12 is
        // left out of the mask.
        itsStickMask = gameObject.layer != 11 ? (1 << 11 | 1 << 12 | 1 << 13 | 1 << 14 | 1 << 15) : (1 << 11 | 1 << 13 | 1 << 14 | 1 << 15);
    }

    public virtual void Start()
    {
        itsEffectEmitter = itsTransform.Find("EffectEmitter").particleEmitter;
        itsEffectEmitter.gameObject.layer = gameObject.layer;
    }

    public virtual void FixedUpdate()
    {
        Rigidbody aRootBody;
        RaycastHit aHit;
        switch (itsFirePhase)
        {
            case 0:
                aRootBody = itsTransform.root.rigidbody;
                if (aRootBody)
                    itsInitialVelocity = aRootBody.velocity;
                else
                    itsInitialVelocity = Vector2.zero;
                // Every later timeout in this flight is measured from this time.
                itsStartTime = Time.time;
                // Advances the effect by 0.1 s at once, so its particles are already visible on
                // the first frame.
                itsEffectEmitter.Simulate(0.1f);
                itsFirePhase = 1;
                break;
            case 1:
                // The ray looks three steps of travel ahead. For example, speed 20 and a 0.02 s
                // step give 1.2 units, so fast flares do not skip past thin colliders.
                if (Physics.Raycast(itsTransform.position, itsTransform.up, out aHit, itsSpeed * 3 * Time.deltaTime, itsStickMask))
                {
                    itsStickTarget = (DamageDetector)aHit.collider.GetComponent(typeof(DamageDetector));
                    itsAudioSource.Play();
                    itsTransform.position = aHit.point;
                    // Reparenting to the hit collider makes the flare move with the object it
                    // stuck to.
                    itsTransform.parent = aHit.collider.transform;
                    itsFirePhase = 3;
                }
                else
                {
                    itsTransform.Translate(0, itsSpeed * Time.deltaTime, 0);
                    // For the first 0.07 s the flare still rides its launcher, and after that it
                    // detaches and flies on its own.
                    if (Time.time - itsStartTime > 0.07f)
                    {
                        itsTransform.parent = null;
                        itsFirePhase = 2;
                    }
                }
                break;
            case 2:
                // Unlike phase 1, this ray has no layer mask.
                if (Physics.Raycast(itsTransform.position, itsTransform.up, out aHit, itsSpeed * 3 * Time.deltaTime))
                {
                    itsStickTarget = (DamageDetector)aHit.collider.GetComponent(typeof(DamageDetector));
                    itsAudioSource.Play();
                    itsTransform.position = aHit.point;
                    itsTransform.parent = aHit.collider.transform;
                    // Only a flare that sticks during free flight picks up a ThrustMotor, so a hit
                    // during phase 1 causes damage but no drag.
                    itsStickThrustMotor = (ThrustMotor)transform.root.GetComponent(typeof(ThrustMotor));
                    itsFirePhase = 3;
                }
                else
                {
                    // The launcher's velocity is divided by 1 + 5t. At t = 0.2 s that is half of
                    // it, so the flare leans less and less on the launcher's motion.
                    itsTransform.Translate((itsTransform.up * itsSpeed + (Vector3)itsInitialVelocity / (1 + (Time.time - itsStartTime) * 5)) * Time.deltaTime, Space.World);
                    // A flare that has hit nothing after 1.02 s is destroyed.
                    if (Time.time - itsStartTime > 1.02f)
                        itsFirePhase = 8;
                }
                break;
            case 3:
                // A hit collider without a DamageDetector leaves the flare stuck for 0.5 s, then
                // it is removed.
                if (itsStickTarget)
                {
                    itsFirePhase = 4;
                }
                else
                {
                    itsStartTime = Time.time;
                    itsFirePhase = 5;
                }
                break;
            case 4:
                // This runs on every physics step while the flare is in phase 4, so the damage and
                // drag keep adding up as long as it clings.
                itsStickTarget.HitRadius(itsActualPower * (itsStickTarget.transform.position - itsTransform.position).normalized, 1, true);
                if (itsStickThrustMotor)
                {
                    itsStickThrustMotor.AddExternalDragAdd(itsDrag);
                    itsStickThrustMotor.AddExternalAdragAdd(itsAdrag);
                }
                break;
            case 5:
                if (Time.time - itsStartTime > 0.5f)
                    itsFirePhase = 8;
                break;
            case 8:
                Destroy(gameObject);
                // Phase 9 matches no case, so nothing more runs before the destroy takes effect.
                itsFirePhase = 9;
                break;
        }
    }

    public virtual void SetShellLevel(int theLevel, int theLuck)
    {
        // The level is used as the rate directly, unclamped. Level 3 with luck 10 gives power * 3
        // * 1.1.
        itsPowerRate = theLevel;
        itsLuckShift = 1 + theLuck * 0.01f;
        itsActualPower = itsPower * itsPowerRate * itsLuckShift;
    }
}
