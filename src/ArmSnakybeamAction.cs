using System;


[Serializable]
public class ArmSnakybeamAction : ArmamentAction
{
	/// <summary>
	/// Length of each ray segment; together with itsBeamStepCount it sets the straight reach given
	/// by GetActionRange.
	/// </summary>
	public float itsBeamStepLength;

	public float itsBeamStepCount;

	public float itsBeamPower;

	private UnityEngine.Transform itsTransform;

	private UnityEngine.LineRenderer itsLineRenderer;

	private UnityEngine.AudioSource itsAudioSource;

	private UnityEngine.Transform itsHitTransform;

	private UnityEngine.ParticleEmitter itsHitEmitter;

	/// <summary>
	/// Power factor from the runtime level, clamped to 0.5 to 10 by SetPowerRate.
	/// </summary>
	private float itsPowerRate;

	private float itsLuckShift;

	/// <summary>
	/// itsBeamPower multiplied by the rate and luck factors. It is kept current by SetPowerRate and
	/// SetLuckLevel.
	/// </summary>
	private float itsActualPower;

	/// <summary>
	/// 0 means idle, 1 means the beam is drawn without a hit, and 2 means the beam is hitting and
	/// the hit emitter is running.
	/// </summary>
	private int itsFirePhase;

	private float itsBeamStartTime;

	private bool isFireActive;

	public ArmSnakybeamAction() {}

	public override void Awake()
	{
		itsTransform = transform;
		itsAudioSource = audio;
		itsPowerRate = 1;
		itsLuckShift = 1;
		itsActualPower = itsBeamPower;
		itsFirePhase = 0;
		isFireActive = false;
	}

	public override void Start()
	{
		itsLineRenderer = (UnityEngine.LineRenderer)GetComponent(typeof(UnityEngine.LineRenderer));
		itsLineRenderer.SetVertexCount((int)(itsBeamStepCount + 1));
		itsHitTransform = itsTransform.Find("HitEmitter");
		itsHitEmitter = itsHitTransform.particleEmitter;
		SetPowerRate(GetRuntimeLevel());
	}

	/// <summary>
	/// While firing, rebuilds the beam each frame as a chain of raycast segments starting at local
	/// (0, -0.5, 0). Each segment bends by an accumulated angle that swings over time. The chain
	/// stops at the first hit, which is damaged and marked with the hit emitter.
	/// </summary>
	public override void Update()
	{
		int i;
		float theAngle;
		float theAngleX;
		UnityEngine.Vector3 theCurrentPoint;
		UnityEngine.Vector3 theCurrentDirection;
		bool isRayCollided;
		UnityEngine.RaycastHit itsRaycastHit = default(UnityEngine.RaycastHit);
		DamageDetector theTargetDetector;
		if (isFireActive)
		{
			if (itsFirePhase < 1)
			{
				itsBeamStartTime = UnityEngine.Time.time;
				if (itsAudioSource) itsAudioSource.Play();
				itsLineRenderer.enabled = true;
				itsFirePhase = 1;
			}
			theAngleX = 0.0f;
			theCurrentPoint = new UnityEngine.Vector3(0.0f, -0.5f, 0.0f);
			itsLineRenderer.SetPosition(0, theCurrentPoint);
			isRayCollided = false;
			for (i = 0; i < itsBeamStepCount; i++)
			{
				// The first segment always points straight along local Y. Later segments start
				// swinging once their angle turns positive; segment i waits (stepCount - i) ×
				// 0.035 seconds, so the far end moves first.
				if (0.0f < i)
				{
					theAngle = ((UnityEngine.Time.time - itsBeamStartTime) - ((itsBeamStepCount - i) * 0.035f)) * 3.3f;
					// The bend per step is capped at 0.12 radians times sin. With 100 steps, step
					// 1 adds up to 0.025 and steps from 5 onward add up to 0.12.
					if (!(0 >= theAngle)) theAngleX = theAngleX + (UnityEngine.Mathf.Min(((2.5f * i) / itsBeamStepCount), 0.12f) * UnityEngine.Mathf.Sin(theAngle));
				}
				theCurrentDirection = new UnityEngine.Vector3(UnityEngine.Mathf.Sin(theAngleX), UnityEngine.Mathf.Cos(theAngleX), 0f);
				if (UnityEngine.Physics.Raycast(itsTransform.TransformPoint(theCurrentPoint), itsTransform.TransformDirection(theCurrentDirection), out itsRaycastHit, itsBeamStepLength))
				{
					// The point is stored in local space so the line renderer, which uses local
					// positions here, ends at the hit.
					theCurrentPoint = itsTransform.InverseTransformPoint(itsRaycastHit.point);
					isRayCollided = true;
				}
				else theCurrentPoint = theCurrentPoint + (theCurrentDirection * itsBeamStepLength);
				itsLineRenderer.SetPosition(i + 1, theCurrentPoint);
				if (isRayCollided) break;
			}
			if (isRayCollided)
			{
				// Every remaining vertex is placed on the hit point, so no stale part of the line
				// is drawn past the hit.
				i = i + 1;
				for (; i < itsBeamStepCount; i++) itsLineRenderer.SetPosition(i + 1, theCurrentPoint);
				theTargetDetector = (DamageDetector)itsRaycastHit.collider.GetComponent(typeof(DamageDetector));
				if (theTargetDetector) theTargetDetector.HitRadius(itsActualPower * ((itsRaycastHit.point - itsTransform.position).normalized), 10, false);
				itsHitTransform.position = itsRaycastHit.point;
				if (itsFirePhase < 2)
				{
					itsHitEmitter.emit = true;
					// Simulating 0.1 seconds makes particles visible on the first hit frame.
					itsHitEmitter.Simulate(0.1f);
					itsFirePhase = 2;
				}
			}
			else
			if (1 < itsFirePhase)
			{
				itsHitEmitter.emit = false;
				itsHitEmitter.ClearParticles();
				itsFirePhase = 1;
			}
		}
		else
		if (0 < itsFirePhase)
		{
			if (itsAudioSource) itsAudioSource.Stop();
			itsLineRenderer.enabled = false;
			itsHitEmitter.emit = false;
			itsHitEmitter.ClearParticles();
			// Returns the hit emitter to the weapon once it has moved to earlier hit points.
			itsHitTransform.localPosition = UnityEngine.Vector3.zero;
			itsFirePhase = 0;
		}
	}

	private void SetPowerRate(float theValue)
	{
		// For example, with itsBeamPower 4, level 3 and luck 20, the result is 4 × 3 × 1.2 = 14.4.
		// Level 0 is clamped up to 0.5.
		itsPowerRate = UnityEngine.Mathf.Clamp(theValue, 0.5f, 10f);
		itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
	}

	public override void SetLuckLevel(int theLevel)
	{
		// Each luck level adds 1%.
		itsLuckShift = 1 + (theLevel * 0.01f);
		itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
	}

	public override void TriggerOn() { isFireActive = true; }

	public override void TriggerOff() { isFireActive = false; }

	public override bool GetStatus() { return isFireActive; }

	public override int GetArmamentId() { return 72; }

	public override string GetDisplayName() { return "Snakybeam"; }

	public override UnityEngine.Vector4 GetActionRange() { return new UnityEngine.Vector4((itsBeamStepLength * itsBeamStepCount), 60f, 0f, 0f); }

	public override int WreckToLevel(int theWreckCount)
	{
		int theLevel;
		if (theWreckCount < 50)
		{
			if (theWreckCount < 5) theLevel = 0; else if (theWreckCount < 15) theLevel = 1; else theLevel = 2;
		}
		else
		{
			if (theWreckCount < 150) theLevel = 3; else if (theWreckCount < 500) theLevel = 4; else theLevel = 5;
		}
		return theLevel;
	}

	public override void Main() {}
}
