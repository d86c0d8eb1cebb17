/*
 * Applies torque to nearby foreign bodies while the power is on. TriggerOn toggles the power and
 * starts or stops the sound and the particle effect. Update scans a sphere every frame and calls
 * HitTorque on each damage detector found there that reports a main body.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class ArmJugglerAction : ArmamentAction
{
	/// <summary>
	/// Scales the torque; its value is set outside the shown code.
	/// </summary>
	public float itsPower;
	Transform itsTransform;
	AudioSource itsAudioSource;
	GameObject itsEmitter;
	ParticleEmitter itsEmitterComponent;
	bool isPowerActive;

	public override void Awake()
	{
		itsTransform = transform;
		itsAudioSource = audio;
		isPowerActive = false;
	}

	public override void Start()
	{
		this.itsEmitter = this.itsTransform.Find("EffectEmitter").gameObject;
		this.itsEmitterComponent = this.itsEmitter.particleEmitter;
		// On the player's own unit the sound is set to a pan level of 0, so its level does not
		// depend on position.
		if (this.itsTransform.root.tag == "Player")
			itsAudioSource.panLevel = 0;
	}

	public override void Update()
	{
		Collider[] theColliders;
		Collider theCollider;
		Transform theRoot;
		DamageDetector theDetector;
		float thePower;
		if (isPowerActive)
		{
			// Scans every layer, and each matching collider is handled on its own, so a body with
			// several colliders gets several HitTorque calls per frame.
			theColliders = Physics.OverlapSphere(itsTransform.position, 25.5f);
			if (theColliders != null)
			{
				theRoot = itsTransform.root;
				System.Collections.IEnumerator enumerator;
				enumerator = theColliders.GetEnumerator();
				while (enumerator.MoveNext())
				{
					theCollider = (Collider)enumerator.Current;
					if (theCollider.transform.root != theRoot)
					{
						theDetector = (DamageDetector)theCollider.GetComponent(typeof(DamageDetector));
						if (theDetector && theDetector.RefMainBody())
						{
							// Power is 1 within 24 units and falls to 0 at 25; for example, a
							// distance of 24.6 gives 0.4. Colliders between 25 and 25.5 get
							// nothing.
							thePower = Mathf.Min(25 - (theCollider.transform.position - itsTransform.position).magnitude, 1);
							if (0 < thePower)
								theDetector.HitTorque(thePower * itsPower, 1);
						}
					}
				}
			}
		}
	}

	public override void TriggerOn()
	{
		if (isPowerActive)
		{
			isPowerActive = false;
			itsAudioSource.Stop();
			itsEmitterComponent.emit = false;
			// Removes live particles so the effect vanishes at once rather than fading.
			itsEmitterComponent.ClearParticles();
		}
		else
		{
			isPowerActive = true;
			itsAudioSource.Play();
			itsEmitterComponent.emit = true;
			// Four 0.2 s steps prewarm the effect by 0.8 s, so it appears already running.
			itsEmitterComponent.Simulate(0.2f);
			itsEmitterComponent.Simulate(0.2f);
			itsEmitterComponent.Simulate(0.2f);
			itsEmitterComponent.Simulate(0.2f);
		}
	}

	public override void TriggerOut()
	{
		if (isPowerActive)
		{
			isPowerActive = false;
			itsAudioSource.Stop();
			itsEmitterComponent.emit = false;
			itsEmitterComponent.ClearParticles();
		}
	}

	public override bool GetStatus()
	{
		return (isPowerActive);
	}

	public override int GetArmamentId()
	{
		return (41);
	}

	public override string GetDisplayName()
	{
		return ("Juggler");
	}

	public override bool GetOffsetMode()
	{
		return (false);
	}

	public override Vector4 GetActionRange()
	{
		return (new Vector4(25, 180, 0, -1));
	}

	public override int WreckToLevel(int theWreckCount)
	{
		int theLevel;
		// Only two levels: under 5 wrecks gives 0, otherwise 1.
		if (theWreckCount < 5)
			theLevel = 0;
		else
			theLevel = 1;
		return (theLevel);
	}

	public override void Main()
	{
	}
}
