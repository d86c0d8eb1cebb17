/*
 * Fires a continuous sphere-cast beam while the trigger is held. The beam pushes any
 * DamageDetector it hits and is drawn with two line renderers plus a particle emitter at the hit
 * point. TriggerOn and TriggerOff only set a flag. Update reads that flag each frame and moves
 * through fire phases, changing visuals only when the phase changes. Start must run before Update,
 * because it fetches the renderers, the emitter and the layer mask. Hit strength is the base power
 * scaled by the runtime level and the luck level, and it is recomputed whenever either of them
 * changes.
 */
using UnityEngine;

public class ArmLongbeamAction : ArmamentAction
{
	public float itsBeamRange;
	public float itsBeamPower;

	private Transform itsTransform;
	private LineRenderer itsLineRenderer;
	private LineRenderer itsBlipRenderer;
	private LoopAudio itsLoopAudio;
	private Transform itsHitTransform;
	private ParticleEmitter itsHitEmitter;

	/// <summary>
	/// The cast starts 0.5 behind the transform, so it reaches 0.5 further to cover the configured
	/// range ahead of the transform.
	/// </summary>
	private float 	itsActualBeamRange;
	private int 	itsBeamMask;
	private Vector3	itsLocalOrigin;
	private float	itsPowerRate;
	private float	itsLuckShift;
	private float	itsActualPower;
	/// <summary>
	/// 0 means idle with visuals off, 1 means firing with nothing hit, and 2 means firing and
	/// hitting something.
	/// </summary>
	private int		itsFirePhase;
	private bool 	isFireActive;

	public override void Awake()
	{
		itsTransform = transform;
		itsLoopAudio = GetComponent<LoopAudio>();
		itsActualBeamRange = itsBeamRange + 0.5f;
		itsLocalOrigin = new Vector3(0, -0.5f, 0);
		itsPowerRate = 1;
		itsLuckShift = 1;
		itsActualPower = itsBeamPower;
		itsFirePhase = 0;
		isFireActive = false;
	}

	public override void Start()
	{
		itsLineRenderer = GetComponent<LineRenderer>();
		itsLineRenderer.SetPosition(0, itsLocalOrigin);
		itsBlipRenderer = itsTransform.Find("BlipLine").GetComponent<LineRenderer>();
		itsBlipRenderer.SetPosition(0, itsLocalOrigin);
		itsHitTransform = itsTransform.Find("HitEmitter");
		itsHitEmitter = itsHitTransform.particleEmitter;
		// The mask covers layers 11 to 15; when this object sits on layer 11, layer 12 is left out
		// of the cast.
		itsBeamMask = (gameObject.layer != 11)? (1<<11) | (1<<12) | (1<<13) | (1<<14) | (1<<15) : (1<<11) | (1<<13) | (1<<14) | (1<<15);
		// The runtime level becomes the power multiplier. For example, level 3 with base power 10
		// gives 30 at neutral luck.
		SetPowerRate(GetRuntimeLevel());
	}

	public override void Update()
	{
		RaycastHit itsInfo;
		Vector3 itsHitOrigin;
		DamageDetector itsDetector;
		Vector3 itsDistance;
		if(isFireActive == true){
			// On the first firing frame, loop audio starts, both lines are enabled and the phase
			// is chosen by whether the cast hit.
			if(itsFirePhase == 0){
 				if(itsLoopAudio){ itsLoopAudio.PlayAudio(0.1f); }
 				itsHitOrigin = itsTransform.TransformPoint(itsLocalOrigin);
				if(Physics.SphereCast(itsHitOrigin, 0.2f, itsTransform.up, out itsInfo, itsActualBeamRange, itsBeamMask) == true){
					itsDetector = itsInfo.collider.GetComponent<DamageDetector>();
					// The push points from the cast origin toward the hit point and is scaled by
					// the actual power. A collider without a DamageDetector still stops the beam
					// but takes nothing.
					if(itsDetector){ itsDetector.HitRadius((itsActualPower * (itsInfo.point - itsHitOrigin).normalized), 2, false); }
					itsDistance = Vector3.up * itsInfo.distance;
					itsLineRenderer.SetPosition(1, itsDistance);
					itsLineRenderer.enabled = true;
					itsBlipRenderer.SetPosition(1, itsDistance);
					itsBlipRenderer.enabled = true;
					itsHitTransform.position = itsInfo.point;
					itsHitEmitter.emit = true;
					// Advancing the emitter by 0.1 s makes hit particles show at once instead of a
					// frame later.
					itsHitEmitter.Simulate(0.1f);
					itsFirePhase = 2;
				}else{
					itsDistance = Vector3.up * itsBeamRange;
					itsLineRenderer.SetPosition(1, itsDistance);
					itsLineRenderer.enabled = true;
					itsBlipRenderer.SetPosition(1, itsDistance);
					itsBlipRenderer.enabled = true;
					itsFirePhase = 1;
				}
			}else{
				// On later frames, damage and the line end are updated every frame, but the hit
				// emitter is started only on a switch from phase 1 to 2.
				itsHitOrigin = itsTransform.TransformPoint(itsLocalOrigin);
				if(Physics.SphereCast(itsHitOrigin, 0.2f, itsTransform.up, out itsInfo, itsActualBeamRange, itsBeamMask) == true){
					itsDetector = itsInfo.collider.GetComponent<DamageDetector>();
					if(itsDetector){ itsDetector.HitRadius((itsActualPower * (itsInfo.point - itsHitOrigin).normalized), 2, false); }
					itsDistance = Vector3.up * itsInfo.distance;
					itsLineRenderer.SetPosition(1, itsDistance);
					itsBlipRenderer.SetPosition(1, itsDistance);
					itsHitTransform.position = itsInfo.point;
					if(itsFirePhase < 2){
						itsHitEmitter.emit = true;
						itsHitEmitter.Simulate(0.1f);
						itsFirePhase = 2;
					}
				}else{
					// Losing the hit only matters in phase 2; in phase 1 the lines already sit at
					// full range.
					if(1 < itsFirePhase){
						itsHitEmitter.emit = false;
						itsHitEmitter.ClearParticles();
						itsDistance = Vector3.up * itsBeamRange;
						itsLineRenderer.SetPosition(1, itsDistance);
						itsBlipRenderer.SetPosition(1, itsDistance);
						itsFirePhase = 1;
					}
				}
			}
		}else{
			// After release this teardown runs once, because it sets phase 0 and the check then
			// fails.
			if(0 < itsFirePhase){
 				if(itsLoopAudio){ itsLoopAudio.StopAudio(0.1f); }
				itsLineRenderer.enabled = false;
				itsBlipRenderer.enabled = false;
				itsHitEmitter.emit = false;
				itsHitEmitter.ClearParticles();
				itsHitTransform.localPosition = Vector3.zero;
				itsFirePhase = 0;
			}
		}
	}

	private void SetPowerRate(float theValue)
	{
		// The clamp turns level 0 into 0.5 and anything above 10 into 10.
		itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10f);
		itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
	}

	public override void SetLuckLevel(int theLevel)
	{
		// Each luck level adds 1%: level 25 gives 1.25, so base 10 at rate 2 yields power 25.
		itsLuckShift = 1 + (theLevel * 0.01f);
		itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
	}

	public override void TriggerOn()
	{
		isFireActive = true;
	}

	public override void TriggerOff()
	{
		isFireActive = false;
	}

	public override bool GetStatus() { return isFireActive; }
	public override int GetArmamentId() { return 66; }
	public override string GetDisplayName() { return "Longbeam"; }

	public override Vector4 GetActionRange() { return new Vector4(itsBeamRange, 0, 0, 0); }	//X:RangeReach
	/// <summary>
	/// Counts below 5 give level 0 or 1, split at 2; counts from 5 give 2 or 3, split at 10. For
	/// example, 7 yields 2.
	/// </summary>
	public override int WreckToLevel(int theWreckCount)
	{
		int itsLevel;
		if(theWreckCount < 5){	//for normal enemy
			if(theWreckCount < 2){ itsLevel = 0; }
			else{ itsLevel = 1; }
		}else{	//for boss
			if(theWreckCount < 10){ itsLevel = 2; }
			else{ itsLevel = 3; }
		}
		return itsLevel;
	}
}
