/*
 * Toggles an anchor that adds drag to the parent ThrustMotor while its thrust is near zero. Update
 * engages the anchor when the thrust magnitude drops below 0.25, shows the effect plane and plays
 * the sound. While the anchor is engaged, Update applies itsAnchorWeight as external drag every
 * frame. With no ThrustMotor, powering on simply shows the anchor.
 */
using System;


[Serializable]
public class ArmStabilizerAction : ArmamentAction
{
	public float itsAnchorWeight;

	private UnityEngine.Transform itsTransform;

	private UnityEngine.AudioSource itsAudioSource;

	private UnityEngine.Transform itsEffectTransform;

	private UnityEngine.Renderer itsEffectRenderer;

	private ThrustMotor itsThrustMotor;

	private UnityEngine.Quaternion itsEffectRotation;

	private bool isPowerActive;

	private bool isAnchorActive;

	public ArmStabilizerAction() {}

	public override void Awake()
	{
		itsTransform = transform;
		itsAudioSource = audio;
		isPowerActive = false;
		isAnchorActive = false;
	}

	public override void Start()
	{
		itsEffectTransform = itsTransform.Find("EffectPlane");
		itsEffectRenderer = itsEffectTransform.renderer;
		// World rotation captured once, then reapplied while anchored so the effect plane does not
		// turn with its parent.
		itsEffectRotation = itsEffectTransform.rotation;
		itsThrustMotor = itsTransform.parent ? (ThrustMotor)itsTransform.parent.GetComponent(typeof(ThrustMotor)) : null;
	}

	public override void Update()
	{
		bool itsCondition;
		if (isPowerActive)
		if (itsThrustMotor)
		{
			itsCondition = UnityEngine.Mathf.Abs(itsThrustMotor.GetThrust()) < 0.25f;
			// The effect and sound change only on transitions; drag below is applied on every
			// anchored frame.
			if (itsCondition != isAnchorActive)
			{
				isAnchorActive = itsCondition;
				itsEffectRenderer.enabled = itsCondition;
				if (isAnchorActive) itsAudioSource.Play();
			}
			if (isAnchorActive)
			{
				itsThrustMotor.AddExternalDrag(itsAnchorWeight);
				itsEffectTransform.rotation = itsEffectRotation;
			}
		}
		else
		if (!isAnchorActive)
		{
			isAnchorActive = true;
			itsEffectRenderer.enabled = true;
		}
	}

	public override void TriggerOn()
	{
		if (isPowerActive)
		{
			isPowerActive = false;
			isAnchorActive = false;
			itsEffectRenderer.enabled = false;
		}
		else
		{
			isPowerActive = true;
			// Clearing the anchor makes Update treat the next check as a transition, so the effect
			// state is set fresh.
			isAnchorActive = false;
		}
	}

	public override void TriggerOut()
	{
		if (isPowerActive)
		{
			isPowerActive = false;
			isAnchorActive = false;
			itsEffectRenderer.enabled = false;
		}
	}

	public override bool GetStatus() { return isPowerActive; }

	public override int GetArmamentId() { return 53; }

	public override string GetDisplayName() { return "Stabilizer"; }

	public override bool GetOffsetMode() { return false; }

	public override UnityEngine.Vector4 GetActionRange() { return new UnityEngine.Vector4(0f, 180f, 0f, -1f); }

	public override int WreckToLevel(int theWreckCount)
	{
		int theLevel;
		if (theWreckCount < 5) theLevel = 0; else theLevel = 1;
		return theLevel;
	}

	public override void Main() {}
}
