/*
 * Charge-and-release beam. TriggerOn starts charging and shows the charge particles. TriggerOff
 * turns the hold time into a charge of 0 to 1 and starts two coroutines: one keeps the beam live
 * for 0.1 s, the other keeps isFireActive (the busy status) set for 95% of the hold time. While
 * the beam is live, Update sphere-casts along the transform's up axis each frame, damages the
 * DamageDetector it hits in proportion to power and charge, and draws the line to the hit point or
 * to full range. itsFirePhase tracks the visuals (0 hidden, 1 drawn with no hit, 2 drawn with hit
 * particles), so emitters change only on transitions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class ArmChargedbeamAction : ArmamentAction
{
    public float itsBeamRange;
    public float itsBeamPower;
    private Transform itsTransform;
    private LineRenderer itsLineRenderer;
    private AudioSource itsAudioSource;
    private Transform itsHitTransform;
    private ParticleEmitter itsHitEmitter;
    private ParticleEmitter itsChargeEmitter;
    /// <summary>
    /// The cast starts 0.5 below the transform along the axis it travels, so half a unit is added
    /// here to keep the reach itsBeamRange from the transform.
    /// </summary>
    private float itsActualBeamRange;
    private int itsBeamMask;
    private Vector3 itsLocalOrigin;
    private float itsPowerRate;
    private float itsLuckShift;
    /// <summary>
    /// itsBeamPower times the clamped level rate times the luck shift. Recomputed whenever either
    /// factor changes.
    /// </summary>
    private float itsActualPower;
    private int itsFirePhase;
    private float itsStartTime;
    /// <summary>
    /// Set from the hold time in TriggerOff and multiplied into every damage hit of that shot.
    /// </summary>
    private float itsChargeLevel;
    private bool isFireActive;
    private bool isChargeActive;
    private bool isBeamActive;
    public ArmChargedbeamAction() : base()
    {
    }
    public override void Awake()
    {
        this.itsTransform = base.transform;
        this.itsAudioSource = base.audio;
        this.itsActualBeamRange = this.itsBeamRange + 0.5f;
        this.itsLocalOrigin = new Vector3(0f, -0.5f, 0f);
        this.itsPowerRate = 1f;
        this.itsLuckShift = 1f;
        this.itsActualPower = this.itsBeamPower;
        this.itsFirePhase = 0;
        this.itsStartTime = Time.time;
        this.itsChargeLevel = 0f;
        this.isFireActive = false;
        this.isChargeActive = false;
        this.isBeamActive = false;
    }
    public override void Start()
    {
        this.itsLineRenderer = base.GetComponent<LineRenderer>();
        // Point 0 stays at the local origin the cast starts from. Update only moves point 1.
        this.itsLineRenderer.SetPosition(0, this.itsLocalOrigin);
        this.itsHitTransform = this.itsTransform.Find("HitEmitter");
        this.itsHitEmitter = this.itsHitTransform.particleEmitter;
        this.itsChargeEmitter = this.itsTransform.Find("ChargeEmitter").particleEmitter;
        // The beam's layer mask depends on whether this object is on layer 11.
        this.itsBeamMask = ((base.gameObject.layer == 11) ? 59392 : 63488);
        this.SetPowerRate(this.GetRuntimeLevel());
    }
    public override void Update()
    {
        RaycastHit raycastHit;
        Vector3 origin;
        DamageDetector myDetector;
        if (this.isBeamActive)
        {
            // First live frame from phase 0: the line is enabled, and the next phase depends on
            // whether the cast hits.
            if (this.itsFirePhase < 1)
            {
                origin = this.itsTransform.TransformPoint(this.itsLocalOrigin);
                if (Physics.SphereCast(origin, 0.15f, this.itsTransform.up, out raycastHit, this.itsActualBeamRange, this.itsBeamMask))
                {
                    myDetector = raycastHit.collider.GetComponent<DamageDetector>();
                    if (myDetector)
                    {
                        // The damage vector points from the cast origin toward the hit point. For
                        // example, actual power 10 and charge 0.5 give a magnitude of 5.
                        myDetector.HitRadius(this.itsActualPower * this.itsChargeLevel * (raycastHit.point - origin).normalized, 50, false);
                    }
                    this.itsLineRenderer.SetPosition(1, Vector3.up * raycastHit.distance);
                    this.itsLineRenderer.enabled = true;
                    this.itsHitTransform.position = raycastHit.point;
                    this.itsHitEmitter.emit = true;
                    // Advancing the emitter 0.1 s makes hit particles visible on the same frame.
                    this.itsHitEmitter.Simulate(0.1f);
                    this.itsFirePhase = 2;
                }
                else
                {
                    this.itsLineRenderer.SetPosition(1, Vector3.up * this.itsBeamRange);
                    this.itsLineRenderer.enabled = true;
                    this.itsFirePhase = 1;
                }
            }
            else
            {
                origin = this.itsTransform.TransformPoint(this.itsLocalOrigin);
                if (Physics.SphereCast(origin, 0.15f, this.itsTransform.up, out raycastHit, this.itsActualBeamRange, this.itsBeamMask))
                {
                    myDetector = raycastHit.collider.GetComponent<DamageDetector>();
                    if (myDetector)
                    {
                        myDetector.HitRadius(this.itsActualPower * this.itsChargeLevel * (raycastHit.point - origin).normalized, 50, false);
                    }
                    this.itsLineRenderer.SetPosition(1, Vector3.up * raycastHit.distance);
                    this.itsHitTransform.position = raycastHit.point;
                    // Hit particles are started only when entering phase 2. Later hits in the same
                    // shot just move the hit transform.
                    if (this.itsFirePhase < 2)
                    {
                        this.itsHitEmitter.emit = true;
                        this.itsHitEmitter.Simulate(0.1f);
                        this.itsFirePhase = 2;
                    }
                }
                else if (this.itsFirePhase > 1)
                {
                    this.itsHitEmitter.emit = false;
                    this.itsHitEmitter.ClearParticles();
                    this.itsLineRenderer.SetPosition(1, Vector3.up * this.itsBeamRange);
                    this.itsFirePhase = 1;
                }
            }
        }
        else if (this.itsFirePhase > 0)
        {
            this.itsLineRenderer.enabled = false;
            this.itsHitEmitter.emit = false;
            this.itsHitEmitter.ClearParticles();
            this.itsHitTransform.localPosition = Vector3.zero;
            this.itsFirePhase = 0;
        }
    }
    private void SetPowerRate(float theValue)
    {
        // Level 0 clamps to 0.5 and halves the power. For example, itsBeamPower 20 at level 3 with
        // luck 0 gives 20 * 3 * 1 = 60.
        this.itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10f);
        this.itsActualPower = this.itsBeamPower * this.itsPowerRate * this.itsLuckShift;
    }
    public override void SetLuckLevel(int theLevel)
    {
        // Each luck level adds 1%, so level 10 gives a factor of 1.1.
        this.itsLuckShift = 1f + theLevel * 0.01f;
        this.itsActualPower = this.itsBeamPower * this.itsPowerRate * this.itsLuckShift;
    }
    public override void TriggerOn()
    {
        // Ignored while busy, which covers both charging and cooldown.
        if (!this.isFireActive)
        {
            this.isFireActive = true;
            this.isChargeActive = true;
            this.itsStartTime = Time.time;
            this.itsChargeEmitter.emit = true;
        }
    }
    public override void TriggerOff()
    {
        float myHoldTime;
        // A release with no charge in progress does nothing. This includes releases during
        // cooldown.
        if (this.isChargeActive)
        {
            myHoldTime = Time.time - this.itsStartTime;
            // A 0.4 s hold gives 0.4 charge. Any hold of 1 s or more gives full charge.
            this.itsChargeLevel = Mathf.Clamp01(myHoldTime);
            this.isChargeActive = false;
            this.itsChargeEmitter.emit = false;
            this.StartCoroutine(this.FireSequence());
            // Cooldown uses the unclamped hold time. A 2 s hold keeps the weapon busy for 1.9 s; a
            // 0.05 s hold keeps it busy for 0.0475 s, which is shorter than the 0.1 s beam.
            this.StartCoroutine(this.CooldownSequence(myHoldTime * 0.95f));
        }
    }
    private IEnumerator FireSequence()
    {
        this.isBeamActive = true;
        if (this.itsAudioSource)
        {
            this.itsAudioSource.Play();
        }
        yield return new WaitForSeconds(0.1f);
        this.isBeamActive = false;
    }
    private IEnumerator CooldownSequence(float theTime)
    {
        yield return new WaitForSeconds(theTime);
        this.isFireActive = false;
    }
    public override bool GetStatus()
    {
        return this.isFireActive;
    }
    public override int GetArmamentId()
    {
        return 1;
    }
    public override string GetDisplayName()
    {
        return "Chargedbeam";
    }
    public override Vector4 GetActionRange()
    {
        return new Vector4(this.itsBeamRange, 0f, 0f, 2f);
    }
    /// <summary>
    /// Thresholds at 5, 15, 50, 150 and 500 map wreck counts to levels 0 to 5.
    /// </summary>
    public override int WreckToLevel(int theWreckCount)
    {
        int myLevel;
        if (theWreckCount < 50)
        {
            if (theWreckCount < 5)
            {
                myLevel = 0;
            }
            else
            {
                if (theWreckCount < 15)
                {
                    myLevel = 1;
                }
                else
                {
                    myLevel = 2;
                }
            }
        }
        else
        {
            if (theWreckCount < 150)
            {
                myLevel = 3;
            }
            else
            {
                if (theWreckCount < 500)
                {
                    myLevel = 4;
                }
                else
                {
                    myLevel = 5;
                }
            }
        }
        return myLevel;
    }
    public override void Main()
    {
    }
}
