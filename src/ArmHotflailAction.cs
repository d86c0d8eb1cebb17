/*
 * Runs a launch-and-burst weapon whose head rises from a turret and detonates near enemies. The
 * Start coroutine is a state machine driven by itsFirePhase: it waits for the trigger, checks for
 * close enemies, then starts the effect and fire emitters and scans around the head until a hit or
 * a trigger change ends the shot. Update moves the head and turns the turret only while the phase
 * is 3 or 4. TriggerOn and TriggerOut share isFireActive with the coroutine and can end phase 4 by
 * setting it to 5.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class ArmHotflailAction : ArmamentAction
{
	/// <summary>
	/// Cached in Awake so Start and Update avoid repeated transform lookups.
	/// </summary>
	Transform itsTransform;
	Transform itsRoot;
	AudioSource itsAudio;
	Transform itsPivot;
	Transform itsTurret;
	Transform itsHead;
	ParticleEmitter itsEffectComponent;
	ParticleEmitter itsFireComponent;
	Transform itsExp;
	ParticleEmitter itsExpComponent;
	Vector3 itsEmitPoint;
	/// <summary>
	/// World rotation of the pivot at launch; Update reapplies it each frame so the shot does not
	/// turn with the body while in flight.
	/// </summary>
	Quaternion itsStartRotation;
	int itsHitMask;
	/// <summary>
	/// 0 before Start, 1 idle, 2 armed, 3 warm-up, 4 in flight, 5 shot finished.
	/// </summary>
	int itsFirePhase;
	bool isFireActive;

	public override void Awake()
	{
		itsTransform = transform;
		itsFirePhase = 0;
		isFireActive = false;
	}

	public new System.Collections.IEnumerator Start()
	{
		Vector3 theHeadPosition;
		Collider[] theTargets = null;
		Collider theTarget = null;
		Vector3 theTargetDirection;
		bool isReady;
		bool isExploded;
		this.itsRoot = this.itsTransform.root;
		this.itsPivot = this.itsTransform.Find("Pivot");
		this.itsTurret = this.itsPivot.Find("Turret");
		this.itsHead = this.itsTurret.Find("FireHead");
		this.itsExp = this.itsTurret.Find("ExpEmitter");
		this.itsAudio = this.itsHead.audio;
		// Moves the pivot down by this object's own local height, and sets the rest position of
		// the head to one tenth of this object's local offset.
		float thePivotY = this.itsTransform.localPosition.y * -1;
		Vector3 thePivotPosition = this.itsPivot.localPosition;
		thePivotPosition.y = thePivotY;
		this.itsPivot.localPosition = thePivotPosition;
		this.itsEmitPoint = this.itsTransform.localPosition * 0.1f;
		this.itsHead.localPosition = this.itsEmitPoint;
		this.itsEffectComponent = this.itsHead.Find("EffectEmitter").particleEmitter;
		this.itsFireComponent = this.itsHead.Find("FireEmitter").particleEmitter;
		this.itsExpComponent = this.itsExp.particleEmitter;
		this.itsFireComponent.GetComponent<RadiusDamage>().SetPowerRate(this.GetRuntimeLevel());
		this.itsExpComponent.GetComponent<RadiusDamage>().SetPowerRate(this.GetRuntimeLevel());
		this.itsHitMask = (!gameObject.layer.Equals(11)) ? 63488 : 59392;
		// The outer loop never exits, so this coroutine lives as long as the component.
		while (true)
		{
			itsFirePhase = 1;
			// Polls every 0.1 s instead of being woken by the trigger.
			while (!isFireActive)
				yield return new WaitForSeconds(0.1f);
			itsFirePhase = 2;
			while (isFireActive)
			{
				isReady = true;
				// If any collider from another root lies within 2.5 units, the shot is skipped and
				// the loop waits 1 s before checking again.
				theTargets = Physics.OverlapSphere(this.itsTransform.position, 2.5f, this.itsHitMask);
				if (theTargets != null)
				{
					System.Collections.IEnumerator enumerator;
					enumerator = theTargets.GetEnumerator();
					while (enumerator.MoveNext())
					{
						theTarget = (Collider)enumerator.Current;
						if (theTarget.transform.root != this.itsRoot)
						{
							isReady = false;
							break;
						}
					}
				}
				if (isReady)
				{
					itsStartRotation = this.itsPivot.rotation;

					itsEffectComponent.emit = true;
					itsFirePhase = 3;
					yield return new WaitForSeconds(0.15f);

					isExploded = false;

					itsFireComponent.emit = true;
					itsFirePhase = 4;
					// Polled every 0.05 s; ends when a foreign collider is found within 5 units of
					// the head or when a trigger call sets phase 5.
					while (itsFirePhase == 4)
					{
						theHeadPosition = itsHead.position;
						theTargets = Physics.OverlapSphere(theHeadPosition, 5, itsHitMask);
						if (theTargets != null)
						{
							System.Collections.IEnumerator enumerator;
							enumerator = theTargets.GetEnumerator();
							while (enumerator.MoveNext())
							{
								theTarget = (Collider)enumerator.Current;
								if (theTarget.transform.root != this.itsRoot)
								{
									theTargetDirection = theTarget.bounds.center - itsHead.position;
									// The burst and sound only play when the ray toward the
									// target's bounds centre hits something, yet the shot ends
									// either way.
									if (Physics.Raycast(theHeadPosition, theTargetDirection, theTargetDirection.magnitude))
									{
										itsExp.position = itsHead.position;
										itsExp.rotation = itsHead.rotation;

										itsExpComponent.Emit();
										itsAudio.Play();
									}
									isExploded = true;
									itsFirePhase = 5;
									break;
								}
							}
						}
						yield return new WaitForSeconds(0.05f);
					}
					itsEffectComponent.emit = false;
					itsFireComponent.emit = false;
					// After a detected target the weapon rests 3 s before the next cycle.
					if (isExploded)
						yield return new WaitForSeconds(3);
				}
				else
					yield return new WaitForSeconds(1);
				// Resets all moving parts, so each shot starts again from the rest pose.
				itsExp.localPosition = Vector3.zero;
				itsHead.localPosition = itsEmitPoint;
				itsHead.localRotation = Quaternion.identity;
				itsTurret.localRotation = Quaternion.identity;
				itsPivot.localRotation = Quaternion.identity;
			}
		}
	}

	public override void Update()
	{
		if (itsFirePhase == 3 || itsFirePhase == 4)
		{
			itsPivot.rotation = itsStartRotation;
			// Turret turn speed scales with head height: zero until local y is 2, full 90 degrees
			// per second from y 4; at y 3 it is 45.
			itsTurret.Rotate(Vector3.forward * (-90 * Mathf.Clamp01(itsHead.localPosition.y * 0.5f - 1) * Time.deltaTime));
			// The head eases toward local y 29.5 at up to 20 units per second; at y 0 it climbs
			// 20/s, at y 29 only 0.5/s.
			float theHeadY = itsHead.localPosition.y + Mathf.Clamp(29.5f - itsHead.localPosition.y, -20, 20f) * Time.deltaTime;
			Vector3 theHeadLocalPosition = itsHead.localPosition;
			theHeadLocalPosition.y = theHeadY;
			itsHead.localPosition = theHeadLocalPosition;
		}

	}

	public override void TriggerOn()
	{
		// TriggerOn toggles the weapon; turning it off mid-flight also ends the shot.
		if (isFireActive)
		{
			isFireActive = false;
			if (itsFirePhase == 4)
				itsFirePhase = 5;
		}
		else
			isFireActive = true;
	}

	public override void TriggerOut()
	{
		if (isFireActive)
		{
			isFireActive = false;
			if (itsFirePhase == 4)
				itsFirePhase = 5;
		}
	}

	public override bool GetStatus()
	{
		return (isFireActive);
	}

	public override int GetArmamentId()
	{
		return (10);
	}

	public override string GetDisplayName()
	{
		return ("Hotflail");
	}

	public override Vector4 GetActionRange()
	{
		return (new Vector4(35, 180, 1, -1));
	}

	public override int WreckToLevel(int theWreckCount)
	{
		int theLevel;
		// Maps wreck count to level: under 5 gives 0, 5–14 gives 1, 15–49 gives 2, 50–149 gives 3,
		// 150–499 gives 4, 500 or more gives 5; for example, 120 gives 3.
		if (theWreckCount < 50)
			if (theWreckCount < 5)
				theLevel = 0;
			else
			if (theWreckCount < 15)
			theLevel = 1;
		else
			theLevel = 2;
		else
			if (theWreckCount < 150)
			theLevel = 3;
		else
			if (theWreckCount < 500)
			theLevel = 4;
		else
			theLevel = 5;
		return (theLevel);
	}

	public override void Main()
	{
	}
}
