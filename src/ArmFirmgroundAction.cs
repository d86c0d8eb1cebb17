/*
 * When switched on, pins the parent ThrustMotor to the spot where it was switched on: each frame
 * it adds drag and a capped pull back toward that anchor, and it shows an effect plane. TriggerOn
 * toggles the power and TriggerOut only switches it off. Update does nothing unless a ThrustMotor
 * was found on the parent in Start.
 */
using System;
using UnityEngine;

/// <summary>
/// Firmground.
/// </summary>
[Serializable()]
public class ArmFirmgroundAction : ArmamentAction {
	public float itsAnchorWeight;
	public float itsRecoverForce;
	private Transform itsTransform;
	private AudioSource itsAudioSource;
	private Vector3 itsAnchorPoint;
	private Transform itsEffectTransform;
	private Renderer itsEffectRenderer;
	private ThrustMotor itsThrustMotor;
	private Quaternion itsEffectRotation;
	private bool isPowerActive;

	public override void  Awake () {
		itsTransform = transform;
		itsAudioSource = audio;
		itsAnchorPoint = itsTransform.position;
		isPowerActive = false;
	}

	public override void  Start () {
		itsEffectTransform = itsTransform.Find("EffectPlane");
		itsEffectRenderer = itsEffectTransform.renderer;
		// Captured world rotation, reapplied every active frame so the plane keeps this
		// orientation however the parent turns.
		itsEffectRotation = itsEffectTransform.rotation;
		itsThrustMotor = (itsTransform.parent ? (ThrustMotor)itsTransform.parent.GetComponent(typeof(ThrustMotor)) : null);
	}

	public override void  Update () {
		float theRange;

		if (isPowerActive && itsThrustMotor) {
			itsThrustMotor.AddExternalDrag(itsAnchorWeight);
			theRange = (itsAnchorPoint - itsTransform.position).magnitude;
			// Within 0.1 units no pull is added. Beyond that the pull grows with distance and is
			// capped at 1000: 3 units with itsRecoverForce 200 gives 600, while 10 units gives
			// 2000, capped to 1000.
			if (theRange > 0.1F) {
				itsThrustMotor.AddExternalForce((itsAnchorPoint - itsTransform.position).normalized * Mathf.Min(theRange * itsRecoverForce, 1000));
			}
			itsEffectTransform.rotation = itsEffectRotation;
		}
	}

	public override void TriggerOn () {
		if (isPowerActive) {
			isPowerActive = false;
			itsEffectRenderer.enabled = false;
		} else {
			itsAnchorPoint = itsTransform.position;
			isPowerActive = true;
			itsAudioSource.Play();
			itsEffectRenderer.enabled = true;
		}
	}

	public override void  TriggerOut () {
		if (isPowerActive) {
			isPowerActive = false;
			itsEffectRenderer.enabled = false;
		}
	}

	public override bool  GetStatus () {
		return isPowerActive;
	}

	public override int  GetArmamentId () {
		return 19;
	}

	public override string  GetDisplayName () {
		return "Firmground";
	}

	public override bool  GetOffsetMode () {
		return false;
	}

	public override Vector4  GetActionRange () {
		return new Vector4(0, 180, 0, -1);
	}

	public override int  WreckToLevel (int theWreckCount) {
		return (theWreckCount < 5 ? 0 : 1);
	}

	public override void  Main () {}
}
