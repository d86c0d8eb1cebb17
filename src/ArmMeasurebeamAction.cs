/*
 * Draws a non-damaging ray while the trigger is held and colours it by how far away the first
 * obstacle is. TriggerOn and TriggerOff only set a flag. Each frame, Update casts from 0.5 behind
 * the transform. On a hit, it shortens the line to the hit point and fades its end; with nothing
 * hit, it shows a faint full-range line with a blue start. Phases 0 (idle), 1 (no hit) and 2 (hit)
 * make audio and the fallback line change only on transitions. Start must run before Update to
 * fetch the LineRenderer.
 */
using UnityEngine;

public class ArmMeasurebeamAction : ArmamentAction
{
	public float itsBeamRange;

	private Transform itsTransform;
	private LineRenderer itsLineRenderer;
	private AudioSource itsAudioSource;

	private float	itsActualBeamRange;
	private Vector3	itsLocalOrigin;
	private int		itsFirePhase;
	private bool 	isFireActive;

	public override void Awake()
	{
		itsTransform = transform;
		itsAudioSource = audio;
		itsActualBeamRange = itsBeamRange + 0.5f;
		itsLocalOrigin = new Vector3(0, -0.5f, 0);
		itsFirePhase = 0;
		isFireActive = false;
	}

	public override void Start()
	{
		itsLineRenderer = GetComponent<LineRenderer>();
		itsLineRenderer.SetPosition(0, new Vector3(0, -0.2f, 0));
	}

	public override void Update()
	{
		if(isFireActive == true){
			Vector3 itsHitOrigin = itsTransform.TransformPoint(itsLocalOrigin);
			if(itsFirePhase == 0){
				if(itsAudioSource){ itsAudioSource.Play(); }
				RaycastHit itsInfo;
				// The raycast has no layer mask, so any collider stops it.
				if(Physics.Raycast(itsHitOrigin, itsTransform.up, out itsInfo, itsActualBeamRange) == true){
					// Subtracting 0.5 measures from the transform, not the cast origin. With range
					// 20 and a hit at 10.5, the distance is 10, the rate is 0.5 and the end alpha
					// is 0.6.
					float itsDistance = itsInfo.distance - 0.5f;
					float itsRate = Mathf.Clamp01(itsDistance / itsBeamRange);
					itsLineRenderer.SetPosition(1, Vector3.up * itsDistance);
					// A hit on the first frame starts the line white; later frames blend red to
					// green by rate, so near hits lean red and far ones green.
					itsLineRenderer.SetColors(Color.white, new Color(1, 1, 1, 1 - (itsRate * 0.8f)));
					itsLineRenderer.enabled = true;
					itsFirePhase = 2;
				}else{
					itsLineRenderer.SetPosition(1, Vector3.up * itsBeamRange);
					itsLineRenderer.SetColors(Color.blue, new Color(1, 1, 1, 0.2f));
					itsLineRenderer.enabled = true;
					itsFirePhase = 1;
				}
			}else{
				RaycastHit itsInfo;
				if(Physics.Raycast(itsHitOrigin, itsTransform.up, out itsInfo, itsActualBeamRange) == true){
					float itsDistance = itsInfo.distance - 0.5f;
					float itsRate = Mathf.Clamp01(itsDistance / itsBeamRange);
					itsLineRenderer.SetPosition(1, Vector3.up * itsDistance);
					itsLineRenderer.SetColors(Color.Lerp(Color.red, Color.green, itsRate), new Color(1, 1, 1, 1 - (itsRate * 0.8f)));
					if(itsFirePhase < 2){ itsFirePhase = 2; }
				}else{
					// The line reverts to full range only when leaving phase 2, not on every miss.
					if(1 < itsFirePhase){
						itsLineRenderer.SetPosition(1, Vector3.up * itsBeamRange);
						itsLineRenderer.SetColors(Color.blue, new Color(1, 1, 1, 0.2f));
						itsFirePhase = 1;
					}
				}
			}
		}else{
			// After release, audio stops and the line hides once, then phase 0 keeps this from
			// repeating.
			if(0 < itsFirePhase){
				if(itsAudioSource){ itsAudioSource.Stop(); }
				itsLineRenderer.enabled = false;
				itsFirePhase = 0;
			}
		}
	}

	public override void TriggerOn() { isFireActive = true; }
	public override void TriggerOff() { isFireActive = false; }

	public override bool GetStatus() { return isFireActive; }
	public override int GetArmamentId() { return 65; }
	public override string GetDisplayName() { return "Measurebeam"; }

	public override Vector4 GetActionRange() { return new Vector4(itsBeamRange, 0, 0, 0); }	//X:RangeReach
	/// <summary>
	/// Counts below 5 give 0, and everything else gives 1.
	/// </summary>
	public override int WreckToLevel(int theWreckCount)
	{
		int itsLevel;
		if(theWreckCount < 5){ itsLevel = 0; }	//for normal enemy
		else{ itsLevel = 1;  }	//for boss
		return itsLevel;
	}
}
