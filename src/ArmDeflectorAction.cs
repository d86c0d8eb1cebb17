/*
 * While toggled on, each frame pushes every DamageDetector whose RefMainBody is true, on colliders
 * within 5 units under a different root. The push is sideways: the outward direction times
 * itsPower, turned a quarter turn in the xy plane, and sent through HitForce. Power does not scale
 * with level. TriggerOn toggles the field, and TriggerOut only switches it off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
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
            this.itsAudioSource.panLevel = 0f;
        }
    }
    public override void Update()
    {
        Collider[] myColliders;
        Collider myCollider;
        Transform myRoot;
        DamageDetector damageDetector;
        Vector3 force;
        if (this.isPowerActive)
        {
            // The 5-unit radius matches the first component returned by GetActionRange.
            myColliders = Physics.OverlapSphere(this.itsTransform.position, 5f);
            if (myColliders != null)
            {
                myRoot = this.itsTransform.root;
                IEnumerator enumerator = myColliders.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    myCollider = (Collider) enumerator.Current;
                    if (myCollider.transform.root != myRoot)
                    {
                        damageDetector = (DamageDetector) myCollider.GetComponent(typeof(DamageDetector));
                        if (damageDetector && damageDetector.RefMainBody())
                        {
                            force = (myCollider.transform.position - this.itsTransform.position).normalized * this.itsPower;
                            // (x, y, z) becomes (y, -x, z), a quarter turn clockwise with x right
                            // and y up; z is unchanged. For example, a target due +x gets an
                            // outward push of (P, 0, 0), which becomes (0, -P, 0).
                            force = new Vector3(force.y, -force.x, force.z);
                            damageDetector.HitForce(force, 1);
                        }
                    }
                }
            }
        }
    }
    public override void TriggerOn()
    {
        if (this.isPowerActive)
        {
            this.isPowerActive = false;
            this.itsAudioSource.Stop();
            // Toggling off here stops new particles but leaves existing ones. TriggerOut also
            // clears them.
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
        return new Vector4(5f, 180f, 0f, -1f);
    }
    /// <summary>
    /// Fewer than 5 wrecks gives level 0; 5 or more gives level 1.
    /// </summary>
    public override int WreckToLevel(int theWreckCount)
    {
        int myLevel;
        if (theWreckCount < 5)
        {
            myLevel = 0;
        }
        else
        {
            myLevel = 1;
        }
        return myLevel;
    }
    public override void Main()
    {
    }
}
