/*
 * Fires a continuous beam that damages every DamageDetector along its length, not just the first
 * one. Its strength falls off linearly with distance. TriggerOn and TriggerOff switch audio and
 * the full-length line directly, while Update does the sphere cast each frame the flag is set.
 * Power combines the base power, the runtime level and the luck level. Start must run before
 * firing to get the line renderer and the mask.
 */
using UnityEngine;

public class ArmPiercingbeamAction : ArmamentAction
{
	public float itsBeamRange;
	public float itsBeamPower;

	private Transform itsTransform;
	private LineRenderer itsLineRenderer;
	private AudioSource itsAudioSource;

	/// <summary>
	/// This is the configured range plus 0.5, because the cast starts 0.5 behind the transform.
	/// </summary>
	private float	itsActualBeamRange;
	private int 	itsBeamMask;
	private Vector3	itsLocalOrigin;
	private float	itsPowerRate;
	private float	itsLuckShift;
	private float	itsActualPower;
	private bool 	isFireActive;

	public override void Awake()
	{
		itsTransform = transform;
		itsAudioSource = audio;
		itsActualBeamRange = itsBeamRange + 0.5f;
		itsLocalOrigin = new Vector3(0, -0.5f, 0);
		itsPowerRate = 1;
		itsLuckShift = 1;
		itsActualPower = itsBeamPower;
		isFireActive = false;
	}

	public override void Start()
	{
		itsLineRenderer = GetComponent<LineRenderer>();
		itsLineRenderer.SetPosition(0, itsLocalOrigin);
		// The mask covers layers 11 to 15, dropping layer 12 when this object is on layer 11.
		itsBeamMask = (gameObject.layer != 11)? (1<<11) | (1<<12) | (1<<13) | (1<<14) | (1<<15) : (1<<11) | (1<<13) | (1<<14) | (1<<15);
		SetPowerRate(GetRuntimeLevel());
	}

	public override void Update()
	{
		RaycastHit[] itsInfos;
		Vector3 itsOrigin;
		DamageDetector itsDetector;
		float itsRate;
		if(isFireActive == true){
			itsOrigin = itsTransform.TransformPoint(itsLocalOrigin);
			// SphereCastAll returns every collider along the path, which is how the beam passes
			// through targets.
			itsInfos = Physics.SphereCastAll(itsOrigin, 0.15f, itsTransform.up, itsActualBeamRange, itsBeamMask);
			if(itsInfos != null){
				foreach(RaycastHit nowInfo in itsInfos){
					itsDetector = nowInfo.collider.GetComponent<DamageDetector>();
					if(itsDetector){
						// The falloff is linear: with a reach of 20.5, a hit 10.25 away gets 0.5
						// of full power. A hit at the full reach gives 0 and is skipped.
						itsRate = (itsActualBeamRange - (nowInfo.point - itsOrigin).magnitude) / itsActualBeamRange;
						if(0 < itsRate){ itsDetector.HitRadius((itsActualPower * itsRate * (nowInfo.point - itsOrigin).normalized), 3, true); }
					}
				}
			}
		}
	}

	private void SetPowerRate(float theValue)
	{
		// The clamp turns level 0 into 0.5 and caps the rate at 10.
		itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10f);
		itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
	}

	public override void SetLuckLevel(int theLevel)
	{
		// Each luck level adds 1%; for example, level 10 multiplies power by 1.1.
		itsLuckShift = 1 + (theLevel * 0.01f);
		itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
	}

	public override void TriggerOn()
	{
		isFireActive = true;
		if(itsAudioSource){ itsAudioSource.Play(); }
		// The line always spans the full range, because nothing stops this beam.
		itsLineRenderer.SetPosition(1, Vector3.up * itsBeamRange);
		itsLineRenderer.enabled = true;
	}

	public override void TriggerOff()
	{
		isFireActive = false;
		if(itsAudioSource){ itsAudioSource.Stop(); }
		itsLineRenderer.enabled = false;
	}

	public override bool GetStatus() { return isFireActive; }
	public override int GetArmamentId() { return 22; }
	public override string GetDisplayName() { return "Piercingbeam"; }

	public override Vector4 GetActionRange() { return new Vector4(itsBeamRange, 0, 0, 0); }	//X:RangeReach
	/// <summary>
	/// Counts below 50 give 0, 1 or 2, split at 5 and 15; from 50 they give 3, 4 or 5, split at 150
	/// and 500.
	/// </summary>
	public override int WreckToLevel(int theWreckCount)
	{
		int itsLevel;
		if(theWreckCount < 50){	//for normal enemy
			if(theWreckCount < 5){ itsLevel = 0; }
			else if(theWreckCount < 15){ itsLevel = 1; }
			else{ itsLevel = 2; }
		}else{	//for boss
			if(theWreckCount < 150){ itsLevel = 3; }
			else if(theWreckCount < 500){ itsLevel = 4; }
			else{ itsLevel = 5; }
		}
		return itsLevel;
	}
}
