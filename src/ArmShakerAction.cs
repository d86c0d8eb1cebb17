/*
 * Pulses a push-pull force on nearby bodies in time with an audio clip while toggled on. TriggerOn
 * flips the power flag. Update starts the clip when power comes on and splits each pass through
 * the clip into two halves. On each change of half it pushes every DamageDetector main body within
 * 20 units that sits under another root. When power goes off, the current pass finishes and the
 * clip stops only once its position wraps back.
 */
using System;


[Serializable]
public class ArmShakerAction : ArmamentAction
{
	public float itsPower;

	public float itsBias;

	private UnityEngine.Transform itsTransform;

	private UnityEngine.AudioSource itsAudioSource;

	private int itsAudioSize;

	private int itsAudioCurrent;

	/// <summary>
	/// 0 while the first half of the clip plays and 1 for the second half; a force is applied only
	/// on the frame this value changes.
	/// </summary>
	private int itsShakePhase;

	private UnityEngine.GameObject itsEmitter;

	private UnityEngine.ParticleEmitter itsEmitterComponent;

	private bool isPowerActive;

	private bool isShakerActive;

	public ArmShakerAction() {}

	public override void Awake()
	{
		itsTransform = transform;
		itsAudioSource = audio;
		itsAudioSize = itsAudioSource.clip.samples;
		isPowerActive = false;
		isShakerActive = false;
	}

	public override void Start()
	{
		itsEmitter = itsTransform.Find("EffectEmitter").gameObject;
		itsEmitterComponent = itsEmitter.particleEmitter;
		if (itsTransform.root.tag == "Player")
		{
			itsAudioSource.panLevel = 0.0f;
		}
	}

	public override void Update()
	{
		int theAudioPosition;
		UnityEngine.Collider[] theTargetcolliders;
		UnityEngine.Collider theTargetcollider;
		UnityEngine.Transform theReference;
		DamageDetector theTargetCore;
		float theForcepower = 0.0f;
		UnityEngine.Vector3 theDirection;
		if (isShakerActive)
		{
			theAudioPosition = itsAudioSource.timeSamples;
			// A position lower than last frame's means the clip has started over; only at that
			// point, with power off, does the shaker stop.
			if (theAudioPosition < itsAudioCurrent && !isPowerActive)
			{
				isShakerActive = false;
				itsAudioSource.Stop();
			}
			itsAudioCurrent = theAudioPosition;
			if (isShakerActive)
			{
				theTargetcolliders = UnityEngine.Physics.OverlapSphere(itsTransform.position, 20f);
				if (theTargetcolliders != null)
				{
					// For example, with a 44100-sample clip, positions below 22050 count as the
					// first half and give itsBias + itsPower; later positions give itsBias -
					// itsPower.
					if ((itsAudioCurrent * 2) < itsAudioSize)
					{
						if (itsShakePhase != 0)
						{
							itsShakePhase = 0;
							theForcepower = itsBias + itsPower;
							itsEmitterComponent.Emit();
						}
					}
					else
					if (itsShakePhase != 1)
					{
						itsShakePhase = 1;
						theForcepower = itsBias - itsPower;
					}
					// Colliders under this object's own root are skipped, so the carrier is never
					// pushed.
					theReference = itsTransform.root;
					{
						System.Collections.IEnumerator theEnumerator = theTargetcolliders.GetEnumerator();
						while (theEnumerator.MoveNext())
						{
							theTargetcollider = (UnityEngine.Collider)theEnumerator.Current;
							if (theTargetcollider.transform.root != theReference)
							{
								theTargetCore = (DamageDetector)theTargetcollider.GetComponent(typeof(DamageDetector));
								if (theTargetCore && theTargetCore.RefMainBody())
								{
									theDirection = itsTransform.position - theTargetcollider.transform.position;
									// The direction runs from the target to the shaker, and the
									// strength falls off with distance: 2 units gives a factor of
									// 1, 11 gives 0.5, and 20 gives 0. On frames without a phase
									// change theForcepower stays 0.
									theTargetCore.HitForce(theDirection.normalized * ((((20 - theDirection.magnitude) / 18) * theForcepower)), 1);
								}
							}
						}
					}
				}
			}
		}
		else
		if (isPowerActive)
		{
			isShakerActive = true;
			itsAudioSource.Play();
			itsAudioCurrent = 0;
			// Phase 1 makes the first frame in the first half count as a change, so the opening
			// pulse fires at once.
			itsShakePhase = 1;
		}
	}

	public override void TriggerOn()
	{
		if (isPowerActive) isPowerActive = false; else isPowerActive = true;
	}

	public override void TriggerOut()
	{
		if (isPowerActive) isPowerActive = false;
	}

	public override bool GetStatus() { return isPowerActive; }

	public override int GetArmamentId() { return 88; }

	public override string GetDisplayName() { return "Shaker"; }

	public override bool GetOffsetMode() { return false; }

	public override UnityEngine.Vector4 GetActionRange() { return new UnityEngine.Vector4(20f, 180f, 0f, -1f); }

	public override int WreckToLevel(int theWreckCount)
	{
		int theLevel;
		if (theWreckCount < 5) theLevel = 0; else theLevel = 1;
		return theLevel;
	}

	public override void Main() {}
}
