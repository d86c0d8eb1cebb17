/*
 * While toggled on, each frame finds colliders within 30 units, skips those under this object's
 * own root, and calls HitRadius on each DamageDetector whose RefMainBody is true. The vector
 * passed points from the collider toward this object. Turning on plays audio and pre-fills the
 * particle effect; turning off stops both. Power is itsPower times the clamped runtime-level rate
 * times the luck shift.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class ArmDarkfieldAction : ArmamentAction
{
    public float itsPower;
    private Transform itsTransform;
    private AudioSource itsAudioSource;
    private GameObject itsEmitter;
    private ParticleEmitter itsEmitterComponent;
    private float itsPowerRate;
    private float itsLuckShift;
    /// <summary>
    /// Recomputed by both setters from itsPower, itsPowerRate and itsLuckShift.
    /// </summary>
    private float itsActualPower;
    private bool isPowerActive;
    public ArmDarkfieldAction() : base()
    {
    }
    public override void Awake()
    {
        this.itsTransform = base.transform;
        this.itsAudioSource = base.audio;
        this.itsPowerRate = 1f;
        this.itsLuckShift = 1f;
        this.itsActualPower = this.itsPower;
        this.isPowerActive = false;
    }
    public override void Start()
    {
        this.itsEmitter = this.itsTransform.Find("EffectEmitter").gameObject;
        this.itsEmitterComponent = this.itsEmitter.particleEmitter;
        if (this.itsTransform.root.tag == "Player")
        {
            this.itsAudioSource.panLevel = 0f;
        }
        this.SetPowerRate(this.GetRuntimeLevel());
    }
    public override void Update()
    {
        Collider[] myColliders;
        Collider myCollider;
        Transform myRoot;
        DamageDetector damageDetector;
        if (this.isPowerActive)
        {
            // The 30-unit radius matches the first component returned by GetActionRange.
            myColliders = Physics.OverlapSphere(this.itsTransform.position, 30f);
            if (myColliders != null)
            {
                myRoot = this.itsTransform.root;
                IEnumerator enumerator = myColliders.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    myCollider = (Collider) enumerator.Current;
                    // Comparing roots leaves out the owner's own colliders.
                    if (myCollider.transform.root != myRoot)
                    {
                        damageDetector = (DamageDetector) myCollider.GetComponent(typeof(DamageDetector));
                        // Each qualifying collider is hit separately, and hits repeat every frame,
                        // so the number of hits per second follows the frame rate.
                        if (damageDetector && damageDetector.RefMainBody())
                        {
                            // The direction is from the collider toward this object. For example,
                            // itsPower 10, level rate 2 and luck 0 give a magnitude of 20 pointing
                            // at the field's centre.
                            damageDetector.HitRadius(this.itsActualPower * (this.itsTransform.position - myCollider.transform.position).normalized, 1, true);
                        }
                    }
                }
            }
        }
    }
    private void SetPowerRate(float theValue)
    {
        // Level 0 clamps to 0.5, which halves itsPower.
        this.itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10f);
        this.itsActualPower = this.itsPower * this.itsPowerRate * this.itsLuckShift;
    }
    public override void SetLuckLevel(int theLevel)
    {
        // Each luck level adds 1%.
        this.itsLuckShift = 1f + theLevel * 0.01f;
        this.itsActualPower = this.itsPower * this.itsPowerRate * this.itsLuckShift;
    }
    public override void TriggerOn()
    {
        if (this.isPowerActive)
        {
            this.isPowerActive = false;
            this.itsAudioSource.Stop();
            this.itsEmitterComponent.emit = false;
            this.itsEmitterComponent.ClearParticles();
        }
        else
        {
            this.isPowerActive = true;
            this.itsAudioSource.Play();
            this.itsEmitterComponent.emit = true;
            // Three 0.2 s steps advance 0.6 s of particles, so the field appears already filled
            // when it turns on.
            this.itsEmitterComponent.Simulate(0.2f);
            this.itsEmitterComponent.Simulate(0.2f);
            this.itsEmitterComponent.Simulate(0.2f);
        }
    }
    public override void TriggerOut()
    {
        if (this.isPowerActive)
        {
            this.isPowerActive = false;
            this.itsAudioSource.Stop();
            this.itsEmitterComponent.emit = false;
            this.itsEmitterComponent.ClearParticles();
        }
    }
    public override bool GetStatus()
    {
        return this.isPowerActive;
    }
    public override int GetArmamentId()
    {
        return 70;
    }
    public override string GetDisplayName()
    {
        return "Darkfield";
    }
    public override bool GetOffsetMode()
    {
        return false;
    }
    public override Vector4 GetActionRange()
    {
        return new Vector4(30f, 180f, 0f, -1f);
    }
    /// <summary>
    /// Thresholds at 5, 15 and 50 give levels 0 to 3.
    /// </summary>
    public override int WreckToLevel(int theWreckCount)
    {
        int myLevel;
        if (theWreckCount < 15)
        {
            if (theWreckCount < 5)
            {
                myLevel = 0;
            }
            else
            {
                myLevel = 1;
            }
        }
        else
        {
            if (theWreckCount < 50)
            {
                myLevel = 2;
            }
            else
            {
                myLevel = 3;
            }
        }
        return myLevel;
    }
    public override void Main()
    {
    }
}
