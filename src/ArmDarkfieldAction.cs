using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
/// <summary>
/// Pull field: while active, each frame drags every other vehicle's main body within 30 units
/// toward this weapon.
/// </summary>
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
    private float itsActualPower;
    private bool isPowerActive;
    public ArmDarkfieldAction() : base()
    {
    }
    public override void Awake()
    {
        this.itsTransform = base.transform;
        this.itsAudioSource = base.audio;
        this.itsPowerRate = (float) 1;
        this.itsLuckShift = (float) 1;
        this.itsActualPower = this.itsPower;
        this.isPowerActive = false;
    }
    public override void Start()
    {
        ArmDarkfieldAction armDarkfieldAction;
        armDarkfieldAction = this;
        this.itsEmitter = this.itsTransform.Find("EffectEmitter").gameObject;
        this.itsEmitterComponent = this.itsEmitter.particleEmitter;
        if (this.itsTransform.root.tag == "Player")
        {
            this.itsAudioSource.panLevel = (float) 0;
        }
        armDarkfieldAction.SetPowerRate((float) this.GetRuntimeLevel());
    }
    public override void Update()
    {
        Collider[] array;
        Collider collider;
        Transform transform;
        DamageDetector damageDetector;
        array = null;
        collider = null;
        transform = null;
        damageDetector = null;
        if (this.isPowerActive)
        {
            // The sphere hits every layer with no mask, so the root check below is what excludes
            // the owner.
            array = Physics.OverlapSphere(this.itsTransform.position, 30f);
            if (array != null)
            {
                transform = this.itsTransform.root;
                IEnumerator enumerator = array.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    Collider collider2;
                    object current;
                    current = enumerator.Current;
                    collider2 = (Collider) (((object) current is Collider) ? current : RuntimeServices.Coerce(current, typeof(Collider)));
                    collider = collider2;
                    // Skips colliders on the owner's own hierarchy so the field does not pull its
                    // own vehicle.
                    if (collider.transform.root != transform)
                    {
                        damageDetector = (DamageDetector) collider.GetComponent(typeof(DamageDetector));
                        // Only main-body colliders count, so a vehicle with many colliders is
                        // pulled once, not once per part.
                        if (damageDetector && damageDetector.RefMainBody())
                        {
                            // The force does not fall off with distance: for example itsPower 10
                            // at level 2 and luck 0 pulls with 20 anywhere inside the radius.
                            damageDetector.HitRadius(this.itsActualPower * (this.itsTransform.position - collider.transform.position).normalized, 1, true);
                        }
                    }
                }
            }
        }
    }
    private void SetPowerRate(float theValue)
    {
        // The level is clamped to 0.5 to 10, and luck adds 1 percent per point.
        this.itsPowerRate = Mathf.Clamp(theValue, 0.5f, (float) 10);
        this.itsActualPower = this.itsPower * this.itsPowerRate * this.itsLuckShift;
    }
    public override void SetLuckLevel(int theLevel)
    {
        this.itsLuckShift = (float) 1 + (float) theLevel * 0.01f;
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
            // Three 0.2 s pre-simulations fill the effect at once so it looks fully formed when
            // switched on.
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
        return new Vector4((float) 30, (float) 180, (float) 0, (float) (-1));
    }
    /// <summary>
    /// Levels 0 to 3 at the thresholds 5, 15 and 50.
    /// </summary>
    public override int WreckToLevel(int theWreckCount)
    {
        int num;
        num = 0;
        if (theWreckCount < 15)
        {
            if (theWreckCount < 5)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
        }
        else
        {
            if (theWreckCount < 50)
            {
                num = 2;
            }
            else
            {
                num = 3;
            }
        }
        return num;
    }
    public override void Main()
    {
    }
}
