/*
 * Moves a character one grid unit at a time in four directions, with a child BillboardPlane that
 * shows the facing and can hop. The static move phase paces every motor together. At phase zero
 * each motor commits its last step and asks MoveTest for a direction. It turns if the facing
 * differs, otherwise it raycasts one unit ahead to either step or let the hit FieldCollisionAction
 * decide. Above zero the transform is interpolated along the step. Subclasses hook in through
 * Setup, MoveTest, EncounterNpc and PostUpdate.
 */
using UnityEngine;
using System.Collections;

public class BillboardCharacterMotor : MonoBehaviour
{
	public int itsInitialDirection;

	/// <summary>
	/// Static, so one value sets step progress for every motor; above 0 the transform sits at the
	/// snapped position plus phase times the step vector.
	/// </summary>
	public static float itsMovePhase;

	protected Transform itsTransform;

	Transform itsBillboardTransform;
	BillboardPlaneController itsBillboardController;

	Vector3 itsBillboardBase;

	Vector3 itsCurrentPosition;

	int		itsFaceDirection;
	Vector3 itsMoveVector;
	/// <summary>
	/// Indexed by direction: 0 forward, 1 right, 2 back, 3 left.
	/// </summary>
	Vector3[] itsMoveVectorTable;

	float	itsJumpPhase;
	float	itsJumpHeight;

	bool isActive;
	bool isMoving;

	public virtual void Awake()
	{
		itsTransform		= transform;

		itsCurrentPosition	= itsTransform.position;
		SnapPosition();

		itsFaceDirection	= 0;
		itsMoveVector		= Vector3.zero;
		itsMoveVectorTable	= new Vector3[4];
		itsMoveVectorTable[0]	= Vector3.forward;
		itsMoveVectorTable[1]	= Vector3.right;
	    itsMoveVectorTable[2]	= -Vector3.forward;
	    itsMoveVectorTable[3]	= -Vector3.right;

		// A phase of 1 means no hop is in progress.
		itsJumpPhase		= 1;
		itsJumpHeight		= 0.5f;

		isActive			= false;
		isMoving			= false;
	}

	public virtual IEnumerator Start()
	{
		itsBillboardTransform	= itsTransform.Find("BillboardPlane");
		itsBillboardController	= (BillboardPlaneController)itsBillboardTransform.GetComponent("BillboardPlaneController");
		itsBillboardBase		= itsBillboardTransform.localPosition;

		yield return null;

		SetDirection(itsInitialDirection);

		yield return null;

		Setup();

		yield return null;

		isActive			= true;
	}

	public virtual void Update()
	{
		int checkMove;
		RaycastHit hitObject;
		FieldCollisionAction theTarget;

		if (isActive){
			if (0 >= itsMovePhase){
				if (isMoving){
					itsCurrentPosition		+= itsMoveVector;
					SnapPosition();

					itsMoveVector	= Vector3.zero;
					isMoving		= false;
				}

				checkMove = MoveTest();
				if (0 <= checkMove){
					if (checkMove == itsFaceDirection){
						if (Physics.Raycast(itsTransform.position, itsMoveVectorTable[checkMove], out hitObject, 1.0f)){
							theTarget	= ((FieldCollisionAction) hitObject.transform.GetComponent("FieldCollisionAction"));
							// A zero vector blocks the step; a non-zero vector with y set is not
							// walked but triggers EncounterNpc instead.
							itsMoveVector	= theTarget.FieldCollision(checkMove);
							if (itsMoveVector != Vector3.zero) {
								if (itsMoveVector.y == 0) isMoving = true;
								else {
									itsMoveVector = Vector3.zero;

									EncounterNpc(theTarget);
								}
							}
						} else {
							itsMoveVector	= itsMoveVectorTable[checkMove];
							isMoving		= true;
						}
					} else {
						// A new direction only turns the character this tick; stepping needs the
						// same direction on a later tick.
						itsFaceDirection= checkMove;
						itsBillboardController.SetDirection(itsFaceDirection);	
					}
				}
			} else {
				if (isMoving){
					itsTransform.position = itsCurrentPosition + itsMoveVector * itsMovePhase;
				}
			}

			if (itsJumpPhase < 1) {
				itsJumpPhase += 5 * Time.deltaTime;
				if (itsJumpPhase < 1) {
					// Phase climbs 5 per second to 1, and PingPong(phase, 0.5) rises to 0.5 and
					// back, so the peak lift is half the jump height.
					itsBillboardTransform.localPosition = itsBillboardBase + Vector3.up*Mathf.PingPong(itsJumpPhase, 0.5f) * itsJumpHeight;
				} else {
					itsBillboardTransform.localPosition = itsBillboardBase;
				}
			}

			PostUpdate(isMoving);
		}
	}

	public virtual void PostUpdate(bool theMoving){}

	public virtual void SetDirection(int theDirection){
		itsFaceDirection = (int)Mathf.Repeat(theDirection, 4);
		itsBillboardController.SetDirection(itsFaceDirection);	
	}

	public virtual int RefDirection(){
		return itsFaceDirection;
	}

	public virtual bool RefMoving(){
		return isMoving;
	}

	public virtual void SetJump(float theHeight){
		if (0.5f < itsJumpPhase) {
			itsJumpHeight = theHeight;
			// Accepted only past the middle of a hop; 1 - phase restarts it, e.g. 1 becomes 0.
			itsJumpPhase = 1-itsJumpPhase;
		}
	}

	public virtual void SetPositionXZ(float theValueX, float theValueZ){
		itsCurrentPosition.x	= Mathf.Round(theValueX);
		itsCurrentPosition.z	= Mathf.Round(theValueZ);
		if (!isMoving) itsTransform.position = itsCurrentPosition;
	}
	
	public virtual void SetPositionY(float theValue){
		itsCurrentPosition.y		= Mathf.Round(theValue);
		if (!isMoving) itsTransform.position = itsCurrentPosition;
	}

	public virtual void Freeze(){
		isActive	= false;
	}

	void SnapPosition(){
		itsCurrentPosition.x	= Mathf.Round(itsCurrentPosition.x);
		itsCurrentPosition.y	= Mathf.Round(itsCurrentPosition.y);
		itsCurrentPosition.z	= Mathf.Round(itsCurrentPosition.z);
		itsTransform.position	= itsCurrentPosition;
	}

	public virtual void Setup(){}
	public virtual int MoveTest(){
		return -1;
	}
	public virtual void EncounterNpc(FieldCollisionAction theTarget){}
}
