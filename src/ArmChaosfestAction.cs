/*
 * Drives a toggled weapon that, while on, emits mirrored pairs of particles from two emitters
 * under a "Turret" child, one pair per 0.01 s of game time. Awake caches the transform and audio
 * and seeds the motion history. Start needs the "Turret", "FireEmitter1" and "FireEmitter2"
 * children; it moves the turret to cancel this object's local height and gives the runtime level
 * to each emitter's RadiusDamage. Update estimates this object's velocity every frame and, while
 * firing, emits every pair that has come due since itsParticleTime. TriggerOn toggles firing and
 * audio, and TriggerOut can only switch them off.
 */
using System;
using UnityEngine;
[Serializable]
public class ArmChaosfestAction : ArmamentAction
{
    private Transform itsTransform;
    private AudioSource itsAudioSource;
    private Transform itsTurret;
    private Transform itsEmitter1;
    private Transform itsEmitter2;
    private ParticleEmitter itsEmitter1Component;
    private ParticleEmitter itsEmitter2Component;
    /// <summary>
    /// Local y height captured in Start. The turret is placed at its negative, and the particle
    /// ring's base radius is this value minus 1.
    /// </summary>
    private float itsOffset;
    private bool isFireActive;
    private Vector3 itsLastPosition;
    private Vector3 itsLastSpeed;
    /// <summary>
    /// Game time of the next particle pair. It goes up by 0.01 for each pair emitted and is reset
    /// to Time.time when firing starts.
    /// </summary>
    private float itsParticleTime;
    /// <summary>
    /// Angle in degrees around the ring. It advances 7.2 per pair, so 50 pairs complete one turn.
    /// </summary>
    private float itsAngle;
    public ArmChaosfestAction() : base()
    {
    }
    public override void Awake()
    {
        this.itsTransform = base.transform;
        this.itsAudioSource = base.audio;
        this.isFireActive = false;
        this.itsLastPosition = this.itsTransform.position;
        this.itsLastSpeed = Vector3.zero;
        this.itsAngle = 0f;
    }
    public override void Start()
    {
        int myLevel;
        Vector3 turretPosition;
        this.itsTurret = this.itsTransform.Find("Turret");
        this.itsEmitter1 = this.itsTurret.Find("FireEmitter1");
        this.itsEmitter2 = this.itsTurret.Find("FireEmitter2");
        this.itsOffset = this.itsTransform.localPosition.y;
        turretPosition = this.itsTurret.localPosition;
        // Negating the captured height cancels the raise. For example, a local y of 2 puts the
        // turret at local y -2.
        turretPosition.y = this.itsOffset * -1f;
        this.itsTurret.localPosition = turretPosition;
        this.itsEmitter1Component = this.itsEmitter1.particleEmitter;
        this.itsEmitter2Component = this.itsEmitter2.particleEmitter;
        myLevel = this.GetRuntimeLevel();
        this.itsEmitter1.GetComponent<RadiusDamage>().SetPowerRate(myLevel);
        this.itsEmitter2.GetComponent<RadiusDamage>().SetPowerRate(myLevel);
        // Player-owned armament sets panLevel to 0, so its sound plays without 3D positioning.
        if (this.itsTransform.root.tag == "Player")
        {
            this.itsAudioSource.panLevel = 0f;
        }
    }
    public override void Update()
    {
        float myNow;
        Vector3 mySpeed;
        float myRadians;
        Vector3 myOutward;
        Vector3 myCentre;
        Vector3 myOffset;
        Vector3 myParticlePosition;
        Vector3 myParticleVelocity;
        // Velocity is the average of this frame's displacement speed and last frame's, which
        // smooths jitter; the first frame uses zero from Awake, and a paused frame keeps last
        // frame's.
        mySpeed = (0 < Time.deltaTime) ? ((this.itsTransform.position - this.itsLastPosition) / Time.deltaTime + this.itsLastSpeed) * 0.5f : this.itsLastSpeed;
        if (this.isFireActive)
        {
            myNow = Time.time;
            // Catch-up loop that keeps the emission rate independent of the frame rate. If
            // itsParticleTime is T and now is T+0.035, pairs are emitted for T, T+0.01, T+0.02 and
            // T+0.03, and the loop stops at T+0.04.
            while (this.itsParticleTime <= myNow)
            {
                this.itsAngle = Mathf.Repeat(this.itsAngle + 7.2f, 360f);
                myRadians = this.itsAngle * Mathf.Deg2Rad;
                myOutward = new Vector3(Mathf.Sin(myRadians), Mathf.Cos(myRadians), 0f) * UnityEngine.Random.Range(1f, 1.1f);
                // The ring centre is pulled back along the current velocity by 0.018 s of travel,
                // so it sits behind the turret while moving.
                myCentre = this.itsTurret.position - mySpeed * 0.018f;
                // The radius grows by 33 per second of lateness, which matches the outward speed
                // of 33, so late particles start where on-time ones would have reached. For
                // example, with itsOffset 2 and 0.02 s late: (2 - 1 + 0.66) = 1.66, times the
                // random 1 to 1.1 scale.
                myOffset = myOutward * (this.itsOffset - 1f + (myNow - this.itsParticleTime) * 33f);
                myParticlePosition = myCentre + myOffset;
                myParticleVelocity = mySpeed * 0.5f + myOutward * 33f;
                this.itsEmitter1Component.Emit(myParticlePosition, myParticleVelocity, 1.5f, UnityEngine.Random.Range(1f, 3f), Color.white, 0f, UnityEngine.Random.Range(-10, 10));
                // The second particle mirrors the first through the centre, with the opposite
                // offset and outward velocity. Both particles inherit half of the object's
                // velocity.
                myParticlePosition = myCentre - myOffset;
                myParticleVelocity = mySpeed * 0.5f - myOutward * 33f;
                this.itsEmitter2Component.Emit(myParticlePosition, myParticleVelocity, 1.5f, UnityEngine.Random.Range(1f, 3f), Color.white, 0f, UnityEngine.Random.Range(-10, 10));
                this.itsParticleTime += 0.01f;
            }
        }
        this.itsLastSpeed = mySpeed;
        this.itsLastPosition = this.itsTransform.position;
    }
    public override void TriggerOn()
    {
        // Starting sets itsParticleTime to now, so idle time does not produce a backlog of pairs
        // in Update.
        this.isFireActive = !this.isFireActive;
        if (this.isFireActive)
        {
            this.itsAudioSource.Play();
            this.itsParticleTime = Time.time;
        }
        else
        {
            this.itsAudioSource.Stop();
        }
    }
    public override void TriggerOut()
    {
        if (this.isFireActive)
        {
            this.isFireActive = false;
            this.itsAudioSource.Stop();
        }
    }
    public override bool GetStatus()
    {
        return this.isFireActive;
    }
    public override int GetArmamentId()
    {
        return 99;
    }
    public override string GetDisplayName()
    {
        return "Chaosfest";
    }
    public override Vector4 GetActionRange()
    {
        return new Vector4(180f, 180f, 1f, -1f);
    }
    /// <summary>
    /// Thresholds at 5, 15 and 50 give levels 0 to 3. For example, 12 wrecks gives 1 and 50 gives
    /// 3.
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
