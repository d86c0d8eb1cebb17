using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
/// <summary>
/// Deflector: while active, pushes nearby main bodies sideways within 5 units, with fixed power
/// that does not change with level or luck.
/// </summary>
[Serializable]
public class ArmDeflectorAction : ArmamentAction
{
    public float itsPower;
    private Transform itsTransform;
    private AudioSource itsAudioSource;
    private GameObject itsEmitter;
    private ParticleEmitter itsEmitterComponent;
    private bool isPowerActive;
    public ArmDeflectorAction() : base()
    {
    }
    public override void Awake()
    {
        this.itsTransform = base.transform;
        this.itsAudioSource = base.audio;
        this.isPowerActive = false;
    }
    public override void Start()
    {
        this.itsEmitter = this.itsTransform.Find("EffectEmitter").gameObject;
        this.itsEmitterComponent = this.itsEmitter.particleEmitter;
        if (this.itsTransform.root.tag == "Player")
        {
            this.itsAudioSource.panLevel = (float) 0;
        }
    }
    public override void Update()
    {
        Collider[] array;
        Collider collider;
        Transform transform;
        DamageDetector damageDetector;
        Vector3 force;
        array = null;
        collider = null;
        transform = null;
        damageDetector = null;
        force = default(Vector3);
        if (this.isPowerActive)
        {
            array = Physics.OverlapSphere(this.itsTransform.position, 5f);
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
                    if (collider.transform.root != transform)
                    {
                        damageDetector = (DamageDetector) collider.GetComponent(typeof(DamageDetector));
                        if (damageDetector && damageDetector.RefMainBody())
                        {
                            force = (collider.transform.position - this.itsTransform.position).normalized * this.itsPower;
                            // Rotates the outward direction 90 degrees about z, so targets are
                            // swept tangentially instead of pushed straight away.
                            force = new Vector3(force.y, -force.x, force.z);
                            damageDetector.HitForce(force, 1);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Toggling off stops emitting but leaves existing particles to fade, unlike TriggerOut, which
    /// clears them.
    /// </summary>
    public override void TriggerOn()
    {
        if (this.isPowerActive)
        {
            this.isPowerActive = false;
            this.itsAudioSource.Stop();
            this.itsEmitterComponent.emit = false;
        }
        else
        {
            this.isPowerActive = true;
            this.itsAudioSource.Play();
            this.itsEmitterComponent.emit = true;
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
        return 9;
    }
    public override string GetDisplayName()
    {
        return "Deflector";
    }
    public override bool GetOffsetMode()
    {
        return false;
    }
    public override Vector4 GetActionRange()
    {
        return new Vector4((float) 5, (float) 180, (float) 0, (float) (-1));
    }
    /// <summary>
    /// Level 0 under 5 wrecks, otherwise 1; the power never uses the level.
    /// </summary>
    public override int WreckToLevel(int theWreckCount)
    {
        int num;
        num = 0;
        if (theWreckCount < 5)
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        return num;
    }
    public override void Main()
    {
    }
}
