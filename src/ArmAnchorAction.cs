/*
 * Applies drag to the parent's thrust motor while switched on. TriggerOn toggles a power flag and
 * the effect renderer, Update adds itsAnchorWeight as external drag each frame while the flag is
 * set, and TriggerOut only switches it off.
 */
using UnityEngine;

[System.Serializable]
public class ArmAnchorAction : ArmamentAction
{
	public float itsAnchorWeight;
	Transform itsTransform;
	AudioSource itsAudioSource;
	GameObject itsEffect;
	Renderer itsEffectRenderer;
	ThrustMotor itsThrustMotor;
	bool isPowerActive;

	public override void Awake ()
	{
		itsTransform = transform;
		itsAudioSource = audio;
		isPowerActive = false;
	}

	public override void Start ()
	{
		// Needs a child named EffectPlane that has a renderer. The parent's ThrustMotor is
		// optional; without one, Update skips the drag step.
		itsEffect = itsTransform.Find ("EffectPlane").gameObject;
		itsEffectRenderer = itsEffect.renderer;
		itsThrustMotor = (itsTransform.parent) ? (ThrustMotor)itsTransform.parent.GetComponent (typeof(ThrustMotor)) : null;
	}
	
	public override void Update ()
	{
		if (isPowerActive && itsThrustMotor) {
			itsThrustMotor.AddExternalDrag (itsAnchorWeight);
		}
	}

	public override void TriggerOn ()
	{
		if (isPowerActive) {
			isPowerActive = false;
			itsEffectRenderer.enabled = false;
		} else {
			isPowerActive = true;
			itsAudioSource.Play ();
			itsEffectRenderer.enabled = true;
		}
	}
	
	public override void TriggerOut ()
	{
		if (isPowerActive) {
			isPowerActive = false;
			itsEffectRenderer.enabled = false;
		}
	}
	
	public override bool GetStatus ()
	{
		return isPowerActive;
	}

	public override int GetArmamentId ()
	{
		return 55;
	}

	public override string GetDisplayName ()
	{
		return "Anchor";
	}

	public override bool GetOffsetMode ()
	{
		return false;
	}

	public override Vector4 GetActionRange ()
	{
		return new Vector4 (0, 180, 0, -1);
	}

	public override int WreckToLevel (int theWreckCount)
	{
		int result;
		// Fewer than 5 wrecks gives level 0, and 5 or more gives level 1.
		if (theWreckCount < 5) {
			result = 0;
		} else {
			result = 1;
		}
		return result;
	}
}
