/*
 * One-shot burst. If not busy, TriggerOn starts FireSequence, which plays the sound, emits once
 * from the "FireEmitter" child's particle emitter, and keeps the armament busy for 0.95 s. Damage
 * comes from the RadiusDamage on that child, which Start gives the runtime level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class ArmDustballAction : ArmamentAction
{
    private Transform itsTransform;
    private AudioSource itsAudioSource;
    private ParticleEmitter itsEmitter;
    private bool isFireActive;
    public ArmDustballAction() : base()
    {
    }
    public override void Awake()
    {
        this.itsTransform = base.transform;
        this.itsAudioSource = base.audio;
        this.isFireActive = false;
    }
    public override void Start()
    {
        this.itsEmitter = this.itsTransform.Find("FireEmitter").particleEmitter;
        // Level scaling lives on the emitter's RadiusDamage, so this class keeps no power of its
        // own.
        this.itsEmitter.GetComponent<RadiusDamage>().SetPowerRate(this.GetRuntimeLevel());
    }
    public override void TriggerOn()
    {
        if (!this.isFireActive)
        {
            this.StartCoroutine(this.FireSequence());
        }
    }
    private IEnumerator FireSequence()
    {
        this.isFireActive = true;
        if (this.itsAudioSource)
        {
            this.itsAudioSource.Play();
        }
        // With no arguments, Emit releases one burst sized by the emitter's own settings.
        this.itsEmitter.Emit();
        // GetStatus reports busy for this window, and TriggerOn ignores presses during it.
        yield return new WaitForSeconds(0.95f);
        this.isFireActive = false;
    }
    public override bool GetStatus()
    {
        return this.isFireActive;
    }
    public override int GetArmamentId()
    {
        return 58;
    }
    public override string GetDisplayName()
    {
        return "Dustball";
    }
    public override Vector4 GetActionRange()
    {
        return new Vector4(20f, 20f, 1.2f, 1f);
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
