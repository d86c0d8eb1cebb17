/*
 * Turns analog input into one of four moves, or none, for the billboard motor. The first frame of
 * a new direction is kept as a trigger, so MoveTest sees a tap even after the key is released.
 * Footsteps play from the motion phase, and NPC dialogs are passed to PlayerLogManager.
 */
using UnityEngine;

[System.Serializable]
public class PlayerCharacterMotor : BillboardCharacterMotor
{
	public AudioClip itsFootSoundClip;
	public float itsFootSoundVolume;
	private AudioSource itsAudio;
	private PlayerLogManager itsPlayerLogManager;
	private int itsInputStatus;
	private int itsLastStatus;
	private int itsInputTrigger;
	private float itsFootPhase;
	private float itsLastFootPhase;
	
	public PlayerCharacterMotor() {}
	
	public override void PostUpdate(bool theMoving)
	{
		// A step sounds each time the shifted phase wraps past 0.5, e.g. itsMovePhase 0.09 to 0.11
		// gives 0.49 to 0.01.
		itsFootPhase = Mathf.Repeat(itsMovePhase + 0.4f, 0.5f);
		if (itsFootPhase < itsLastFootPhase)
		{
			if (theMoving) itsAudio.PlayOneShot(itsFootSoundClip, itsFootSoundVolume);
		}
		itsLastFootPhase = itsFootPhase;
	}
	
	public override void Setup()
	{
		itsAudio = audio;
		itsPlayerLogManager = (PlayerLogManager)GetComponent(typeof(PlayerLogManager));
		itsInputStatus = -1;
		itsLastStatus = -1;
		itsInputTrigger = -1;
		itsFootPhase = 0;
		itsLastFootPhase = 0;
	}
	
	public override int MoveTest()
	{
		int theMove;
		
		theMove = (itsInputTrigger < 0) ? itsInputStatus : itsInputTrigger;
		itsInputTrigger = -1;
		return theMove;
	}
	
	public virtual void SetMoves(float theMoveX, float theMoveZ)
	{
		// Dead zone 0.1 on each axis; diagonal input gives -1, so only one axis moves at a time.
		// For example, (0.5, 0.05) gives 1.
		if (Mathf.Abs(theMoveZ) < 0.1f)
		{
			if (Mathf.Abs(theMoveX) < 0.1f) itsInputStatus = -1;
			else if (theMoveX > 0) itsInputStatus = 1;
			else itsInputStatus = 3;
		}
		else if (theMoveZ > 0) 
		{
			if (Mathf.Abs(theMoveX) < 0.1f) itsInputStatus = 0;
			else itsInputStatus = -1;
		}
		else 
		{
			if (Mathf.Abs(theMoveX) < 0.1f) itsInputStatus = 2;
			else itsInputStatus = -1;
		}
		
		// The trigger is set only when input changes to a valid direction, and MoveTest clears it
		// after one read.
		if (itsInputStatus != itsLastStatus)
		{
			if (0 <= itsInputStatus) itsInputTrigger = itsInputStatus;
			itsLastStatus = itsInputStatus;
		}
	}
	
	public override void EncounterNpc(FieldCollisionAction theTarget)
	{
		DialogManager theDialog;
		
		theDialog = theTarget.PlayerCollision(itsTransform);
		if (theDialog) itsPlayerLogManager.SetDialog(theDialog);
	}
}
