/*
 * Fires a lightning beam in toggle mode. Each frame it is active and not busy, Update picks the
 * nearest collider outside its own root, sphere-casts toward it and, on a hit, starts
 * FireSequence. FireSequence draws a jagged line, deals damage on three consecutive frames, adds a
 * push, then hides the line and stays busy for another 0.95 s. isFireBusy is shared between Update
 * and FireSequence, so only one sequence runs at a time. Damage is itsBeamPower × itsPowerRate ×
 * itsLuckShift; SetPowerRate and SetLuckLevel each recompute it from the other's stored factor.
 */
using System.Collections;
using UnityEngine;
[System.Serializable]
public class ArmThunderboltAction : ArmamentAction
{
	public float itsBeamRange;
	public float itsBeamPower;
	public float itsPushPower;
	private Transform itsTransform;
	private Transform itsRootTransform;
	private Transform itsLineTransform;
	private LineRenderer itsLineRenderer;
	private float itsLineOffset;
	private AudioSource itsAudioSource;
	private int itsBeamMask;
	
	private float itsPowerRate;
	private float itsLuckShift;
	private float itsActualPower;

	private int itsFirePhase;
	private bool isFireActive;
	private bool isFireBusy;
	
	public override void Awake()
	{
		itsTransform = transform;
		itsAudioSource = audio;
		itsPowerRate = 1.0f;
		itsLuckShift = 1.0f;
		itsActualPower = itsBeamPower;
		itsFirePhase = 0;
		isFireActive = false;
		isFireBusy = false;
	}
	
	public override void Start()
	{
		itsRootTransform = itsTransform.root;
		itsLineTransform = itsTransform.Find("BeamRenderer");
		// Moves the renderer by the negation of this transform's local position. This lands it on
		// the parent's origin when this transform is unrotated and unscaled.
		itsLineTransform.localPosition = itsTransform.localPosition * -1;
		itsLineRenderer = (LineRenderer) itsLineTransform.GetComponent(typeof(LineRenderer));
		// The renderer-to-muzzle distance. It is used both as the dead zone for targets and as the
		// start offset for the cast and the drawn beam.
		itsLineOffset = itsLineTransform.localPosition.magnitude;
		// The beam mask depends on whether this object sits on layer 11.
		itsBeamMask = (gameObject.layer == 11) ? 0xe800 : 0xf800;
		// Runs in Start rather than Awake so the runtime level is read after setup.
		SetPowerRate(GetRuntimeLevel());
	}
	
	public override void Update()
	{
		float theDistance;
		Collider theClosestCollider = null;
		float theClosestDistance = 999;
		Vector3 theDirection;
		Vector3 theCastOrigin;
		
		if (isFireActive && !isFireBusy)
		{
			// Search radius covers the offset plus the beam range, so a target at full reach still
			// falls inside it.
			Collider[] theTargets = Physics.OverlapSphere(itsLineTransform.position, itsLineOffset + itsBeamRange);
			if (null != theTargets)
			{
				foreach (Collider theCollider in theTargets)
				{
					// Skips colliders belonging to the same root object, so the weapon never
					// targets its own carrier.
					if (theCollider.transform.root != itsRootTransform)
					{
						theDistance = (theCollider.ClosestPointOnBounds(itsLineTransform.position) - itsLineTransform.position).magnitude;
						// Colliders nearer than the offset sit inside the emitter and are skipped;
						// theClosestDistance starts at 999, so nothing farther is ever chosen.
						if (itsLineOffset < theDistance && theDistance < theClosestDistance)
						{
							theClosestCollider = theCollider;
							theClosestDistance = theDistance;
						}
					}
				}
				if (theClosestCollider)
				{
					// Aims at the target's transform position, not at its closest bounds point.
					theDirection = (theClosestCollider.transform.position - itsLineTransform.position).normalized;
					theCastOrigin = itsLineTransform.position + theDirection * itsLineOffset;
					
					RaycastHit hit;
					// A radius-1 sphere cast with the layer mask confirms a clear path. It may hit
					// a different collider than the chosen one, and that hit becomes the target.
					if (Physics.SphereCast(theCastOrigin, 1.0f, theDirection, out hit, itsBeamRange, itsBeamMask))
					{
						if (hit.transform.root != itsRootTransform)
							StartCoroutine(FireSequence(hit.collider, hit.point));
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Runs synchronously up to the first yield, so isFireBusy is set before the next Update can
	/// start another sequence.
	/// </summary>
	IEnumerator FireSequence(Collider theTarget, Vector3 thePoint)
	{
		const int theMaxRenderer = 70;
		const float theRendererOffset = 0.2f;
		
		if (!isFireBusy)
		{
			isFireBusy = true;
			itsAudioSource.Play();
		
			Vector3[] theBeamPath = new Vector3[theMaxRenderer];
			// The drawn beam starts at the muzzle, one offset from the renderer toward the hit
			// point.
			Vector3 thePreviousPoint = itsLineTransform.position + (thePoint - itsLineTransform.position).normalized * itsLineOffset;
			theBeamPath[0] = thePreviousPoint;
			int thePathSize = 1;
			while (true)
			{
				Vector3 theDirectionRemain = thePoint - thePreviousPoint;
				// Stops when within 0.5 of the target or at 69 points. This leaves index 69 free
				// for the exact end point, so the path never exceeds the 70-slot array.
				if (theDirectionRemain.magnitude <= 0.5f || thePathSize >= theMaxRenderer - 1)
					break;
				// Each step moves 0.2 toward the target plus a random sideways kick of length 0.15
				// in the XY plane, which gives the zigzag look. At 0.2 per step, a target 6 units
				// away needs about 28 points.
				thePreviousPoint += theDirectionRemain.normalized * theRendererOffset + (Vector3)(Random.insideUnitCircle.normalized * (theRendererOffset - 0.05f));
				theBeamPath[thePathSize] = thePreviousPoint;
				thePathSize ++;
			}
			theBeamPath[thePathSize] = thePoint;
			thePathSize ++;

			itsLineRenderer.SetVertexCount(thePathSize);
			for (int theIndex = 0; theIndex < thePathSize; theIndex ++)
				itsLineRenderer.SetPosition(theIndex, theBeamPath[theIndex]);
			itsLineRenderer.enabled = true;

			// The push direction uses the target transform's position, while the drawn path ends
			// at the cast hit point.
			Vector3 theHitVector = (theTarget.transform.position - itsLineTransform.position).normalized;
			DamageDetector theDamageDetector = (DamageDetector) theTarget.GetComponent(typeof(DamageDetector));
			Vector3 theDamage = Vector3.zero;
			if (theDamageDetector)
			{
				theDamage = itsActualPower * theHitVector;
				theDamageDetector.HitRadius(theDamage, 0, false);
			}
			// Damage is applied again on each of the next two frames, giving three hits per shot.
			// The push is added only on the third frame.
			yield return null; if (theDamageDetector) theDamageDetector.HitRadius(theDamage, 0, false);
			yield return null; if (theDamageDetector) {
				theDamageDetector.HitRadius(theDamage, 0, false);
				theDamageDetector.HitForce(itsPushPower * theHitVector, 0);
			}
			
			yield return null;
			itsLineRenderer.enabled = false;
			
			// The line shows for three frames; the extra 0.95 s wait is the cooldown before Update
			// may fire again.
			yield return new WaitForSeconds(0.95f);
			isFireBusy = false;
		}
	}
	
	private void SetPowerRate(float theValue)
	{
		// The runtime level is clamped to 0.5–10. For example, level 0 gives rate 0.5 and level 3
		// gives rate 3.
		itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10);
		itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
	}
	
	public override void SetLuckLevel(int theLevel) {
		// Each luck level adds 1 % power; for example, level 10 gives 1.1.
		itsLuckShift = 1 + theLevel * 0.01f;
		itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
	}
	
	public override void TriggerOn() // open
	{
		// Each trigger press flips firing on or off.
		if (isFireActive)
			isFireActive = false;
		else
			isFireActive = true;
	}
	
	public override void TriggerOut() // close
	{
		if (isFireActive)	
			isFireActive = false;
	}
	
	public override bool GetStatus()
	{
		return isFireActive;
	}
	
	public override int GetArmamentId() {
		return 35;
	}
	
	public override string GetDisplayName() {
		return "Thunderbolt";
	}
	
	public override Vector4 GetActionRange() {
		return new Vector4(itsBeamRange, 180, 0, -1); // Range, Angle, Heigh, Offset
	}

	public override int WreckToLevel(int theWreckCount)
	{
		int theLevel;
		// Maps wreck counts to levels 0–5 with thresholds at 5, 15, 50, 150 and 500. For example,
		// 20 wrecks gives level 2 and 150 gives level 4.
		if (theWreckCount <  50) {
			if (theWreckCount <  5) theLevel = 0;
			else if (theWreckCount < 15) theLevel = 1;
			else theLevel = 2;
		}
		else if (theWreckCount < 150) theLevel = 3;
		else if (theWreckCount < 500) theLevel = 4;
		else theLevel = 5;
		return theLevel;
	}
	
	public override void Main()
	{
	}
}
