/*
 * While on, each frame pushes every DamageDetector whose RefMainBody is true, on colliders within
 * 4.5 units under a different root, straight away from this object with strength itsPower through
 * HitForce. An EffectAnimator on the "EffectPlane" child shows the field. TriggerOn toggles the
 * field, and TriggerOut only switches it off and stops the sound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class ArmFenderAction : ArmamentAction
{
    public float itsPower;
    private Transform itsTransform;
    private AudioSource itsAudioSource;
    private GameObject itsEffect;
    private EffectAnimator itsEffectAnimator;
    private bool isPowerActive;
    public ArmFenderAction() : base()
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
        this.itsEffect = this.itsTransform.Find("EffectPlane").gameObject;
        // Start requires an "EffectPlane" child carrying an EffectAnimator.
        this.itsEffectAnimator = (EffectAnimator) this.itsEffect.GetComponent(typeof(EffectAnimator));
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
            myColliders = Physics.OverlapSphere(this.itsTransform.position, 4.5f);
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
                        if (damageDetector && damageDetector.RefMainBody())
                        {
                            // Only the direction is kept, so the push does not fall off with
                            // distance. For example, a collider 2 units due +x gets (itsPower, 0,
                            // 0).
                            force = (myCollider.transform.position - this.itsTransform.position).normalized * this.itsPower;
                            damageDetector.HitForce(force, 3);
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
            // Toggling off here stops only the effect. The audio is stopped only by TriggerOut.
            this.itsEffectAnimator.StopEffect();
        }
        else
        {
            this.isPowerActive = true;
            this.itsAudioSource.Play();
            this.itsEffectAnimator.StartEffect();
        }
    }
    public override void TriggerOut()
    {
        if (this.isPowerActive)
        {
            this.isPowerActive = false;
            this.itsAudioSource.Stop();
            this.itsEffectAnimator.StopEffect();
        }
    }
    public override bool GetStatus()
    {
        return this.isPowerActive;
    }
    public override int GetArmamentId()
    {
        return 85;
    }
    public override string GetDisplayName()
    {
        return "Fender";
    }
    public override bool GetOffsetMode()
    {
        return false;
    }
    public override Vector4 GetActionRange()
    {
        return new Vector4(4.5f, 180f, 0f, -1f);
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
