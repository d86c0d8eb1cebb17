/*
 * While toggled on, pulls nearby wreckage toward this object every frame and damps its motion,
 * with sound and a particle effect showing the active state. TriggerOn flips isPowerActive and
 * starts or stops audio and emission together. TriggerOut only shuts the net down and also clears
 * leftover particles. Update does the pulling only while the flag is set.
 */
using UnityEngine;

[System.Serializable]
public class ArmWreckagenetAction : ArmamentAction {

	public float itsNetRange;

	// private
	private Transform	itsTransform;
	private AudioSource	itsAudioSource;
	private GameObject	itsEmitter;
	private ParticleEmitter itsEmitterComponent;
	private bool		isPowerActive;

	public void Awake ()
	{
		itsTransform = transform;
		itsAudioSource = audio;
		isPowerActive = false;
	}

	public void Start ()
	{
		itsEmitter = itsTransform.Find ("EffectEmitter").gameObject;
		itsEmitterComponent = itsEmitter.particleEmitter;

		// Sound for the player's own net plays without 3D panning.
		if (itsTransform.root.tag == "Player")
			itsAudioSource.panLevel = 0.0f;
	}

	public void Update ()
	{
		Collider[] itsHits;
		Vector2 itsDistance;
		Vector2 itsForce;
		Vector2 itsVelocity;
		DamageDetector itsDamageDetector;
		Rigidbody itsHitRigidbody;

		if (isPowerActive)
		{
			// Only colliders whose root is tagged "WreckBody" and that carry a DamageDetector are
			// affected.
			itsHits = Physics.OverlapSphere (itsTransform.position, itsNetRange);
			if (itsHits != null)
			{
				foreach (Collider itsHit in itsHits)
				{
					if (itsHit.transform.root.tag == "WreckBody")
					{
						itsDamageDetector = itsHit.GetComponent (typeof(DamageDetector)) as DamageDetector;
						if (itsDamageDetector)
						{
							// Positions are flattened to Vector2, so the z difference is ignored;
							// the pull is 1000 at 4 units or more and 100 when closer.
							itsDistance = itsTransform.position - itsHit.transform.position;
							itsForce = (itsDistance.magnitude >= 4.0f) ? itsDistance.normalized * 1000.0f : itsDistance.normalized * 100.0f;
							itsHitRigidbody = itsHit.rigidbody;
							if (itsHitRigidbody)
							{
								itsVelocity = itsHitRigidbody.velocity;
								// The factor cos(angle) - 2 lies between -3 and -1, so this term
								// always opposes velocity. Times 80 it gives -80 for a body moving
								// straight at the net and -240 for one moving straight away.
								itsForce += itsVelocity * (Mathf.Cos (Vector2.Angle (itsDistance, itsVelocity) * Mathf.Deg2Rad) - 2.0f) * 80.0f;
							}
							itsDamageDetector.HitForce (itsForce, 1);
						}
					}
				}
			}
		}
	}

// ArmamentAction
	public override void TriggerOn ()
	{
		if (isPowerActive)
		{
			isPowerActive = false;
			itsAudioSource.Stop ();
			itsEmitterComponent.emit = false;
		}
		else
		{
			isPowerActive = true;
			itsAudioSource.Play ();
			itsEmitterComponent.emit = true;
		}
	}

	public override void TriggerOut ()
	{
		if (isPowerActive)
		{
			isPowerActive = false;
			itsAudioSource.Stop ();
			itsEmitterComponent.emit = false;
			itsEmitterComponent.ClearParticles ();
		}
	}

	public override bool GetStatus ()
	{
		return isPowerActive;
	}

	public override int GetArmamentId ()
	{
		return 94;
	}

	public override string GetDisplayName ()
	{
		return "Wreckagenet";
	}

	public override bool GetOffsetMode ()
	{
		return false;
	}

	public override Vector4 GetActionRange ()
	{
		return new Vector4 (itsNetRange, 180.0f, 0.0f, -1.0f);
	}

	public override int WreckToLevel (int theWreckCount)
	{
		int retLevel;
		
		// Five or more wrecks unlock level 1, the maximum.
		if (theWreckCount < 5)
			retLevel = 0;
		else
			retLevel = 1;
		return retLevel;
	}
}
