/*
 * Fires six short beams fanned around the local z axis from a point 0.2 units down the object's
 * local y axis, and damages whatever each ray hits while the beam is active. Awake caches
 * components and resets state, Start clones the "BeamRenderer" child six times and applies the
 * stored level, and Update runs a small state machine. isFireActive is set by the trigger methods
 * and isBeamActive only by Update. The beam's lifetime follows the attached audio clip: it starts
 * with Play and can only stop when the clip's sample position wraps, so a released trigger lets
 * the current pass finish.
 */
using UnityEngine;

[System.Serializable]
public class ArmWhiskerbeamAction : ArmamentAction {

	public float	itsBeamPower;

	// private
	static Quaternion[]	itsRendererAngle;
	private Transform	itsTransform;
	private AudioSource	itsAudioSource;
	private int			itsAudioSize;
	private int			itsAudioCurrent;
	private GameObject	itsRenderer;
	private Transform[]	itsRendererTransform;
	private LineRenderer[] itsRendererComponent;
	private Transform[]	itsHitTransform;
	private ParticleEmitter[] itsHitEmitter;
	private Color		itsEndColor;
	private Vector3		itsLocalOrigin;
	private float		itsPowerRate;
	private float		itsLuckShift;
	private float		itsActualPower;
	private bool		isFireActive;
	private bool		isBeamActive;

	public void Awake ()
	{
		// Shared by every instance and filled once by the first Awake; index i is the fan angle of
		// beam i: -60, -40, -20, 20, 40 and 60 degrees around z.
		if (itsRendererAngle == null)
		{
			itsRendererAngle = new Quaternion[6];
			itsRendererAngle[0] = Quaternion.Euler (0.0f, 0.0f, -60.0f);
			itsRendererAngle[1] = Quaternion.Euler (0.0f, 0.0f, -40.0f);
			itsRendererAngle[2] = Quaternion.Euler (0.0f, 0.0f, -20.0f);
			itsRendererAngle[3] = Quaternion.Euler (0.0f, 0.0f, 20.0f);
			itsRendererAngle[4] = Quaternion.Euler (0.0f, 0.0f, 40.0f);
			itsRendererAngle[5] = Quaternion.Euler (0.0f, 0.0f, 60.0f);
		}

		itsTransform = transform;
		itsAudioSource = audio;
		itsAudioSize = itsAudioSource.clip.samples;
		itsEndColor = new Color (1.0f, 0.8f, 0.0f, 0.4f);
		itsLocalOrigin = new Vector3 (0.0f, -0.2f, 0.0f);
		itsPowerRate = 1.0f;
		itsLuckShift = 1.0f;
		itsActualPower = this.itsBeamPower;

		this.isFireActive	= false;
		this.isBeamActive	= false;
	}

	public void Start ()
	{
		Vector3 itsPosition;
		int i;

		itsPosition = itsTransform.TransformPoint (itsLocalOrigin);
		itsRenderer = itsTransform.Find ("BeamRenderer").gameObject;
		itsRendererTransform = new Transform[6];
		itsRendererComponent = new LineRenderer[6];
		itsHitTransform = new Transform[6];
		itsHitEmitter = new ParticleEmitter[6];

		// Each clone is parented to this object and rotated, so its local up axis becomes that
		// beam's ray direction in Update; its "HitEmitter" child is later moved to the hit point.
		for (i = 0; i < 6; ++i)
		{
			itsRendererTransform[i] = (Object.Instantiate (itsRenderer,
								itsPosition,
								Quaternion.identity) as GameObject).transform;
			itsRendererTransform[i].parent = itsTransform;
			itsRendererTransform[i].localRotation = itsRendererAngle[i];
			itsRendererComponent[i] = itsRendererTransform[i].GetComponent<LineRenderer> ();
			itsHitTransform[i] = itsRendererTransform[i].Find ("HitEmitter");
			itsHitEmitter[i] = itsHitTransform[i].particleEmitter;
		}

		// SetPowerRate clamps the level to 0.5..10, so level 0 still fires at half power.
		SetPowerRate (GetRuntimeLevel());
	}

	public void Update ()
	{
		int		itsTimeSamples;
		float	itsAlpha;
		RaycastHit itsRayHit;
		Vector3	itsPosition;
		DamageDetector itsDamageDetector;
		int i;

		if (isBeamActive)
		{
			// A drop in timeSamples below the last value seen marks the end of a pass through the
			// clip; only then, and only if the trigger is off, are the renderers disabled and the
			// hit particles cleared.
			itsTimeSamples = itsAudioSource.timeSamples;
			// while is playing?
			if (itsTimeSamples < itsAudioCurrent && !isFireActive)
			{
				isBeamActive = false;
				itsAudioSource.Stop ();
				for (i = 0; i < 6; ++i)
				{
					itsRendererComponent[i].enabled = false;
					if (itsHitEmitter[i].emit == true)
					{
						itsHitEmitter[i].emit = false;
						itsHitEmitter[i].ClearParticles ();
					}
				}
			}
			itsAudioCurrent = itsTimeSamples;
		
			if (isBeamActive)
			{
				itsPosition = itsTransform.TransformPoint (itsLocalOrigin);
				// Alpha pulses once per clip pass: at sample 0 it is 0.7 - 0.29 = 0.41, at half
				// the clip it is 0.7 + 0.29 = 0.99, and it is back to 0.41 at the end.
				itsAlpha = 0.7f - Mathf.Cos ((Mathf.PI * 2.0f)*
								(itsAudioCurrent / (float)itsAudioSize)) * 0.29f;
				for (i = 0; i < 6; ++i)
				{
					itsRendererComponent[i].SetColors (new Color (1.0f, 0.8f, 0.0f, itsAlpha), itsEndColor);
					// Each ray is 2.2 units long along the beam's up axis; the hit is pushed along
					// the origin-to-hit direction, scaled by itsActualPower.
					if (Physics.Raycast (itsPosition, itsRendererTransform[i].up, out itsRayHit, 2.2f))
					{
						itsDamageDetector = itsRayHit.collider.GetComponent<DamageDetector>();
						if (itsDamageDetector) itsDamageDetector.HitRadius (itsActualPower * (itsRayHit.point-itsPosition).normalized , 10, false);
						itsHitTransform[i].position = itsRayHit.point;
						// Emission is switched on only on the first hit frame, with a 0.1 second
						// prewarm so particles show at once.
						if (itsHitEmitter[i].emit == false)
						{
							itsHitEmitter[i].emit = true;
							itsHitEmitter[i].Simulate (0.1f);
						}
					}
					else
					{
						if (itsHitEmitter[i].emit == true)
						{
							itsHitEmitter[i].emit = false;
							itsHitEmitter[i].ClearParticles ();
						}
					}
				}
			}
		}
		else
		if (isFireActive)
		{
			// Starting resets itsAudioCurrent to 0 so the first comparison in Update does not read
			// as a wrap.
			isBeamActive = true;
			itsAudioSource.Play ();
			itsAudioCurrent = 0;
			for (i = 0; i < 6; ++i) itsRendererComponent[i].enabled = true;
		}
	}

	void SetPowerRate (float theValue)
	{
		itsPowerRate = Mathf.Clamp (theValue, 0.5f, 10.0f);
		// Power multiplies base, level and luck; for example, base 10, level 3 and luck 1.05 give
		// 31.5.
		itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
	}

	public void SetLuckLevel (int theLevel)
	{
		// Each luck level adds 1 percent; level 5 gives 1.05.
		itsLuckShift = 1.0f + (theLevel * 0.01f);
		itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
	}

// ArmamentAction
	public override void TriggerOn ()
	{
		// Each press flips the fire flag, so the beam latches on and a second press turns it off.
		if (isFireActive)
			isFireActive = false;
		else
			isFireActive = true;
	}

	public override void TriggerOut ()
	{
		if (isFireActive) isFireActive = false;
	}

	public override bool GetStatus ()
	{
		return isFireActive;
	}

	public override int GetArmamentId ()
	{
		return 47;
	}

	public override string GetDisplayName ()
	{
		return "Whiskerbeam";
	}

	public override bool GetOffsetMode ()
	{
		return true;
	}

	public override Vector4 GetActionRange ()
	{
		return new Vector4 (20.0f, 30, 0.0f, -1.0f);
	}

	public override int WreckToLevel (int theWreckCount)
	{
		int retLevel;
		
		// Wreck thresholds 5, 15, 50, 150 and 500 map to levels 0 through 5; for example, 20
		// wrecks give level 2 and 500 or more give level 5.
		if (theWreckCount < 50)
			if (theWreckCount < 5)
				retLevel = 0;
			else
			if (theWreckCount < 15)
				retLevel = 1;
			else
				retLevel = 2;
		else
			if (theWreckCount < 150)
				retLevel = 3;
			else
			if (theWreckCount < 500)
				retLevel = 4;
			else
				retLevel = 5;
		return retLevel;
	}
}
