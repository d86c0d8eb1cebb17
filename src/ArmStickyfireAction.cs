/*
 * Fires one shell per trigger press, spawned half a unit below this object, with a 0.45-second
 * cooldown. TriggerOn starts a coroutine that plays the sound and raises a flag. FixedUpdate
 * consumes the flag by instantiating the shell, parenting it here, copying this layer and applying
 * shell level and luck.
 */
using System;


[Serializable]
public class ArmStickyfireAction : ArmamentAction
{
	public UnityEngine.GameObject itsStickyfire;

	private UnityEngine.Transform itsTransform;
	private UnityEngine.AudioSource itsAudioSource;

	private int itsShellLevel;

	private int itsLuckLevel;

	private UnityEngine.Vector3 itsFireOffset;

	private bool itsFireTrigger;

	private bool isFireActive;

	public ArmStickyfireAction() {}

	public override void Awake()
	{
		itsTransform = transform;
		itsAudioSource = audio;
		itsShellLevel = 1;
		itsLuckLevel = 0;
		// Local offset, turned into a world position by TransformPoint when each shell spawns.
		itsFireOffset = new UnityEngine.Vector3(0.0f, -0.5f, 0.0f);
		itsFireTrigger = false;
		isFireActive = false;
	}

	public override void Start() { itsShellLevel = GetRuntimeLevel(); }

	public override void FixedUpdate()
	{
		UnityEngine.GameObject itsShell;
		if (itsFireTrigger)
		{
			itsShell = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(itsStickyfire, itsTransform.TransformPoint(itsFireOffset), itsTransform.rotation);
			itsShell.transform.parent = itsTransform;
			itsShell.layer = gameObject.layer;
			itsShell.GetComponent<StickyfireController>().SetShellLevel(itsShellLevel, itsLuckLevel);
			itsFireTrigger = false;
		}
	}

	/// <summary>
	/// Only shells spawned after this call receive the new luck level.
	/// </summary>
	public override void SetLuckLevel(int theLevel) { itsLuckLevel = theLevel; }

	public override void TriggerOn()
	{
		if (!isFireActive) StartCoroutine_Auto(FireSequence());
	}

	private System.Collections.IEnumerator FireSequence()
	{
		isFireActive = true;
		if (itsAudioSource) itsAudioSource.Play();
		itsFireTrigger = true;
		yield return new UnityEngine.WaitForSeconds(0.45f);
		while (itsFireTrigger) yield return null;
		isFireActive = false;
	}

	public override bool GetStatus() { return isFireActive; }

	public override int GetArmamentId() { return 59; }

	public override string GetDisplayName() { return "Stickyfire"; }

	public override UnityEngine.Vector4 GetActionRange() { return new UnityEngine.Vector4(50f, 0f, 1.35f, 0.5f); }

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
