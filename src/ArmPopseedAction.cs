/*
 * Fires one popseed projectile per trigger, with at least 0.95 seconds between shots. TriggerOn
 * starts FireSequence, which raises itsFireTrigger. FixedUpdate spawns the projectile once the
 * path ahead is clear and then lowers the flag. The coroutine then clears isFireActive so that
 * another trigger is accepted.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ArmPopseedAction : ArmamentAction
{
	public GameObject itsPopseed;

	private Transform itsTransform;
	private AudioSource itsAudioSource;
	private int itsShellLevel;
	private int itsLuckLevel;
	private bool itsFireTrigger;
	private bool isFireActive;

	public override void Awake()
	{
		itsTransform = transform;
		itsAudioSource = audio;
		itsShellLevel = 1;
		itsLuckLevel = 0;
		itsFireTrigger = false;
		isFireActive = false;
	}

	public override void Start()
	{
		itsShellLevel = GetRuntimeLevel ();
	}
	
	public override void FixedUpdate()
	{
		if (itsFireTrigger) {
			// Casts 1.6 units along up from one unit below the origin, which covers the spawn
			// point 0.5 units up. If the cast is blocked, the shot waits and retries on every
			// physics step.
			if (!Physics.Raycast(itsTransform.TransformPoint(Vector3.up * -1), itsTransform.up, 1.6f)) {
				if (itsAudioSource) itsAudioSource.Play();
				GameObject popseed = Instantiate(itsPopseed, itsTransform.TransformPoint(Vector3.up * 0.5f), itsTransform.rotation) as GameObject;
				popseed.layer = gameObject.layer;
				popseed.GetComponent<PopseedController>().SetShellLevel(itsShellLevel, itsLuckLevel);
				
				if (itsTransform.root.rigidbody) {
					// Twice the owner's velocity is added on top of a launch speed of 100 along
					// up.
					popseed.rigidbody.velocity = itsTransform.root.rigidbody.velocity * 2 + itsTransform.up * 100;
				}
				else {
					popseed.rigidbody.velocity = itsTransform.up * 100;
				}
				
				itsFireTrigger = false;
			}
		}
	}
	
	public override void SetLuckLevel(int theLevel)
	{
		itsLuckLevel = theLevel;
	}

	public override void TriggerOn()
	{
		if (!isFireActive) StartCoroutine(FireSequence());
	}

	IEnumerator FireSequence()
	{
		isFireActive = true;
		itsFireTrigger = true;
		
		// Waits out the cooldown, then keeps waiting for as long as FixedUpdate still holds the
		// shot back.
		yield return new WaitForSeconds(0.95f);
		while (itsFireTrigger) yield return null;
		
		isFireActive = false;
	}

	public override bool GetStatus()
	{
		return isFireActive;
	}
	
	public override int GetArmamentId()
	{
		return 31;
	}
	
	public override string GetDisplayName()
	{
		return "Popseed";
	}
	
	public override Vector4 GetActionRange()
	{
		return new Vector4(40, 10, 0.8f, 1);
	}
	
	public override int WreckToLevel(int theWreckCount)
	{
		int theLevel;
		// Under 5 wrecks gives level 0. The thresholds 5, 15, 50, 150 and 500 each raise the level
		// by one, up to 5.
		if (theWreckCount < 50) {
			if (theWreckCount < 5) theLevel = 0;
			else if (theWreckCount < 15) theLevel = 1;
			else theLevel = 2;
		}
		else {
			if (theWreckCount < 150) theLevel = 3;
			else if (theWreckCount < 500) theLevel = 4;
			else theLevel = 5;
		}
		return theLevel;
	}

	public override void Main()
	{
	}
}
