/*
 * Drives a fan of line-renderer beams that sphere-cast forward each frame, damage what they hit
 * and fade in step with a sound clip. TriggerOn and TriggerOff only set a flag. Update starts the
 * clip when it first sees the flag, and it hides and resets the beams once the clip's play
 * position drops back while the trigger is released. Start, SetPowerRate and SetLuckLevel combine
 * beam count, power and luck into itsActualPower.
 */
using System;
using UnityEngine;

/// <summary>
/// Horriblebeam.
/// </summary>
[Serializable()]
public class ArmHorriblebeamAction : ArmamentAction {
	public float itsBeamRange;
	public float itsBeamPower;
	private Quaternion[] itsRendererAngle;
	private Transform itsTransform;
	private AudioSource itsAudioSource;
	private int itsAudioSize;
	private int itsAudioCurrent;
	private GameObject itsRenderer;
	private Transform[] itsRendererTransform;
	private LineRenderer[] itsRendererComponent;
	private Transform[] itsHitTransform;
	private ParticleEmitter[] itsHitEmitter;
	/// <summary>
	/// Per beam: 0 means not yet drawn, 1 means drawn at full length with nothing hit, and 2 means
	/// hitting with its hit effect on.
	/// </summary>
	private int[] itsBeamPhase;
	private float itsActualBeamRange;
	private int itsBeamMask;
	private Vector3 itsLocalOrigin;
	private float itsPowerRate;
	private float itsLuckShift;
	private int itsBeamCount;
	private float itsActualPower;
	private bool isFireActive;
	private bool isBeamActive;

	public override void Awake () {
		if (itsRendererAngle == null) {
			itsRendererAngle = new Quaternion[7];
			itsRendererAngle[0] = Quaternion.Euler(0, 0, 0);
			itsRendererAngle[1] = Quaternion.Euler(0, 0, -1);
			itsRendererAngle[2] = Quaternion.Euler(0, 0, 1);
			itsRendererAngle[3] = Quaternion.Euler(0, 0, -2);
			itsRendererAngle[4] = Quaternion.Euler(0, 0, 2);
			itsRendererAngle[5] = Quaternion.Euler(0, 0, -3);
			itsRendererAngle[6] = Quaternion.Euler(0, 0, 3);
		}
		itsTransform = transform;
		itsAudioSource = audio;
		itsAudioSize = itsAudioSource.clip.samples;
		// The extra 0.5 makes up for the origin sitting half a unit below the pivot.
		itsActualBeamRange = itsBeamRange + 0.5F;
		itsLocalOrigin = new Vector3(0, -0.5F, 0);
		itsPowerRate = 1;
		itsLuckShift = 1;
		itsBeamCount = 3;
		itsActualPower = itsBeamPower;
		isFireActive = false;
		isBeamActive = false;
	}

	public override void Start () {
		int theLevel;
		Vector3 thePosition;
		int i;

		theLevel = GetRuntimeLevel();
		// Level 0 gives 1 beam, level 1 gives 3 and level 3 gives 7. itsRendererAngle fans them at
		// 0, -1, +1, -2, +2 degrees and so on.
		itsBeamCount = 1 + theLevel * 2;
		itsRenderer = itsTransform.Find("BeamRenderer").gameObject;
		itsRendererTransform = new Transform[itsBeamCount];
		itsRendererComponent = new LineRenderer[itsBeamCount];
		itsHitTransform = new Transform[itsBeamCount];
		itsHitEmitter = new ParticleEmitter[itsBeamCount];
		itsBeamPhase = new int[itsBeamCount];
		thePosition = itsTransform.TransformPoint(itsLocalOrigin);
		for (i = 0; i < itsBeamCount; i++) {
			itsRendererTransform[i] = ((GameObject)Instantiate(itsRenderer, thePosition, Quaternion.identity)).transform;
			itsRendererTransform[i].parent = itsTransform;
			itsRendererTransform[i].localRotation = itsRendererAngle[i];
			itsRendererComponent[i] = itsRendererTransform[i].GetComponent<LineRenderer>();
			itsHitTransform[i] = itsRendererTransform[i].Find("HitEmitter");
			itsHitEmitter[i] = itsHitTransform[i].particleEmitter;
			itsBeamPhase[i] = 0;
		}
		itsBeamMask = (gameObject.layer != 11 ? 63488 : 59392);
		// Level 0 gives -0.5, which is clamped to 0.5; level 1 gives 1 and level 2 gives 2.5.
		SetPowerRate(theLevel * 1.5F - 0.5F);
	}

	public override void Update () {
		int theSamplePosition;
		float theRate;
		Color theColor;
		float theForce;
		RaycastHit theHit;
		Vector3 theWorldOrigin;
		DamageDetector theDamageDetector = null;
		int i;

		if (isBeamActive) {
			theSamplePosition = itsAudioSource.timeSamples;
			// A play position lower than last frame's means the clip wrapped or restarted. Only
			// then, and only with the trigger released, are the beams shut down, so a burst runs
			// until the clip comes round.
			if (theSamplePosition < itsAudioCurrent && !isFireActive) {
				isBeamActive = false;
				itsAudioSource.Stop();
				for (i = 0; i < itsBeamCount; i++) {
					itsRendererComponent[i].enabled = false;
					itsRendererComponent[i].SetPosition(1, Vector3.up * 0.1F);
					if (itsBeamPhase[i] == 2) {
						itsHitEmitter[i].emit = false;
						itsHitEmitter[i].ClearParticles();
					}
					itsBeamPhase[i] = 0;
				}
			}
			itsAudioCurrent = theSamplePosition;
			if (isBeamActive) {
				// Fades from 1 at the clip start to 0.2 at its end; halfway through gives 0.6,
				// which scales both the beam alpha and the hit force.
				theRate = 1 - 0.8F * itsAudioCurrent / itsAudioSize;
				theColor = new Color(1, 0.8F, 0, theRate);
				theForce = itsActualPower * theRate * 1.67F;
				theWorldOrigin = itsTransform.TransformPoint(itsLocalOrigin);
				for (i = 0; i < itsBeamCount; i++) {
					itsRendererComponent[i].SetColors(theColor, theColor);
					if (Physics.SphereCast(theWorldOrigin, 0.15F, itsRendererTransform[i].up, out theHit, itsActualBeamRange, itsBeamMask)) {
						theDamageDetector = theHit.collider.GetComponent<DamageDetector>();
						if (theDamageDetector) {
							theDamageDetector.HitRadius((theHit.point - theWorldOrigin).normalized * theForce, 1, false);
						}
						// Adds the 0.15 cast radius so the line reaches the hit surface rather
						// than stopping at the sphere's center.
						itsRendererComponent[i].SetPosition(1, Vector3.up * (theHit.distance + 0.15F));
						itsHitTransform[i].position = theHit.point;
						if (itsBeamPhase[i] < 2) {
							itsHitEmitter[i].emit = true;
							// Prewarms the hit effect so it shows at once on the first frame a
							// beam hits.
							itsHitEmitter[i].Simulate(0.1F);
							itsBeamPhase[i] = 2;
						}
					} else {
						switch (itsBeamPhase[i]) {
						case 0:
							break;
						case 2:
							itsHitEmitter[i].emit = false;
							itsHitEmitter[i].ClearParticles();
							break;
						default:
							// Phase 1 is already drawn at full length, so nothing needs updating
							// this frame.
							continue;
						}
						itsRendererComponent[i].SetPosition(1, Vector3.up * itsActualBeamRange);
						itsBeamPhase[i] = 1;
					}
				}
			}
		} else if (isFireActive) {
			isBeamActive = true;
			itsAudioSource.Play();
			itsAudioCurrent = 0;
			for (i = 0; i < itsBeamCount; i++) {
				itsRendererComponent[i].enabled = true;
			}
		}
	}

	private void SetPowerRate (float theValue) {
		itsPowerRate = Mathf.Clamp(theValue, 0.5F, 10);
		itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
	}

	public override void SetLuckLevel (int theLevel) {
		// Each luck level adds 1 percent, so level 20 gives 1.2 times the power.
		itsLuckShift = 1 + theLevel * 0.01F;
		itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
	}

	public override void TriggerOn () {
		isFireActive = true;
	}
	
	public override void TriggerOff () {
		isFireActive = false;
	}

	public override bool  GetStatus () {
		return isFireActive;
	}

	public override int  GetArmamentId () {
		return 74;
	}

	public override string  GetDisplayName () {
		return "Horriblebeam";
	}

	public override Vector4  GetActionRange() {
		return new Vector4(itsBeamRange, 1, 0, 0);
	}

	public override int  WreckToLevel (int theWreckCount) {
		if (theWreckCount <  15) { return (theWreckCount < 5 ? 0 : 1); }
		return (theWreckCount < 50 ? 2 : 3);
	}

	public override void  Main () {}
}
