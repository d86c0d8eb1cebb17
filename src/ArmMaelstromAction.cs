/*
 * Launches one maelstrom object per trigger press and ignores further presses until about ten
 * seconds after launch. TriggerOn starts FireSequence, which plays audio and raises a flag.
 * FixedUpdate spawns the instance once a downward ray finds clear space, then lowers the flag,
 * which lets the coroutine move on to its cooldown. The spawned instance takes this object's
 * layer, shell level and luck level.
 */
using UnityEngine;
using System.Collections;

public class ArmMaelstromAction : ArmamentAction
{
	public GameObject itsMaelstrom;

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
		itsShellLevel = GetRuntimeLevel();
	}

	public override void FixedUpdate()
	{
		// The spawn check repeats every physics step until it succeeds, so a blocked spot delays
		// the launch rather than cancelling it.
		if(itsFireTrigger == true){
			float itsHeight = itsTransform.localPosition.y;
			// With height 2, the ray starts at local y -2 and runs 3.6 units downward, just past
			// the spawn point at local y -5.5.
			float itsDistance = itsHeight * 1.75f + 0.1f;
			Vector3 itsOrigin = Vector3.up * itsHeight * -2.75f;
			if(Physics.Raycast(itsTransform.TransformPoint(new Vector3(0, -itsHeight, 0)), itsTransform.up * -1f, itsDistance) == false){
				GameObject itsInstance = (GameObject)Instantiate(itsMaelstrom, itsTransform.TransformPoint(itsOrigin), itsTransform.rotation);
				itsInstance.layer = gameObject.layer;
				MaelstromController itsController = (MaelstromController)itsInstance.GetComponent(typeof(MaelstromController));
				// The shell level comes from Start; luck stays 0 unless SetLuckLevel was called.
				itsController.SetShellLevel(itsShellLevel, itsLuckLevel);
				itsInstance.rigidbody.velocity = itsTransform.up * -10;
				itsFireTrigger = false;
			}
		}
	}

	public override void SetLuckLevel(int theLevel) { itsLuckLevel = theLevel; }
	public override void TriggerOn()
	{
		if(isFireActive == false){ StartCoroutine(FireSequence()); }
	}
	private IEnumerator FireSequence()
	{
		isFireActive = true;
		if(itsAudioSource){ itsAudioSource.Play(); }
		itsFireTrigger = true;
		// This waits, frame by frame, until FixedUpdate has spawned the instance.
		while(itsFireTrigger == true){ yield return null; }

		// The cooldown counts from launch, not from the press; TriggerOn does nothing until it
		// ends.
		yield return new WaitForSeconds(9.95f);
		isFireActive = false;
	}

	public override bool GetStatus() { return isFireActive; }
	public override int GetArmamentId() { return 77; }
	public override string GetDisplayName() { return "Maelstrom"; }

	public override Vector4 GetActionRange(){ return new Vector4(100, 180, 5, 10); }	//X:MinRange, Y:AngularReach, Z:cycle, W:lifetime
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
