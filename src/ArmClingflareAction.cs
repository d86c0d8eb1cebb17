/*
 * Fires one Clingflare prefab per trigger. TriggerOn starts FireSequence unless a sequence is
 * already running. The sequence plays the sound and raises itsFireTrigger. FixedUpdate consumes
 * that flag by instantiating the flare 0.5 units below this transform, parenting it here, copying
 * this object's layer and passing it the shell and luck levels. The sequence then waits 0.35 s,
 * and also until the flare has spawned, before allowing another shot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class ArmClingflareAction : ArmamentAction
{
    public GameObject itsClingflare;
    private Transform itsTransform;
    private AudioSource itsAudioSource;
    private int itsShellLevel;
    private int itsLuckLevel;
    private Vector3 itsFireOffset;
    /// <summary>
    /// Hand-off flag: the coroutine sets it, and the next physics step spawns the flare and clears
    /// it.
    /// </summary>
    private bool itsFireTrigger;
    private bool isFireActive;
    public ArmClingflareAction() : base()
    {
    }
    public override void Awake()
    {
        this.itsTransform = base.transform;
        this.itsAudioSource = base.audio;
        this.itsShellLevel = 1;
        this.itsLuckLevel = 0;
        this.itsFireOffset = new Vector3(0f, -0.5f, 0f);
        this.itsFireTrigger = false;
        this.isFireActive = false;
    }
    public override void Start()
    {
        this.itsShellLevel = this.GetRuntimeLevel();
    }
    public override void FixedUpdate()
    {
        GameObject myFlare;
        if (this.itsFireTrigger)
        {
            myFlare = (GameObject) UnityEngine.Object.Instantiate(this.itsClingflare, this.itsTransform.TransformPoint(this.itsFireOffset), this.itsTransform.rotation);
            myFlare.transform.parent = this.itsTransform;
            myFlare.layer = base.gameObject.layer;
            myFlare.GetComponent<ClingflareController>().SetShellLevel(this.itsShellLevel, this.itsLuckLevel);
            this.itsFireTrigger = false;
        }
    }
    public override void SetLuckLevel(int theLevel)
    {
        // Stored as given and passed to each spawned flare together with the shell level.
        this.itsLuckLevel = theLevel;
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
        this.itsFireTrigger = true;
        yield return new WaitForSeconds(0.35f);
        // Covers the case where FixedUpdate has not yet consumed the flag after the 0.35 s wait.
        while (this.itsFireTrigger)
        {
            yield return null;
        }
        this.isFireActive = false;
    }
    public override bool GetStatus()
    {
        return this.isFireActive;
    }
    public override int GetArmamentId()
    {
        return 87;
    }
    public override string GetDisplayName()
    {
        return "Clingflare";
    }
    public override Vector4 GetActionRange()
    {
        return new Vector4(45f, 0f, 1f, 0.4f);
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
