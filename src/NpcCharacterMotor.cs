/*
 * Walks an NPC through a list of waypoints. SetMoveRequest stores the points, and each MoveTest
 * call returns the move 0 to 3 toward the current one, or -1 when idle. An index of -1 means no
 * route is active.
 */
using UnityEngine;

[System.Serializable]
public class NpcCharacterMotor : BillboardCharacterMotor
{
	/// <summary>
	/// Facing directions, numbered as BillboardCharacterMotor's move table: 0 forward, 3 left.
	/// </summary>
	public static class Direction
	{
		public const int Up = 0;
		public const int Left = 3;
	}

	private Vector3[] itsMoveRequestTable;
	private int itsMoveRequestLength;
	private int itsMoveRequestIndex;
	
	public NpcCharacterMotor() {}
	
	public override void Setup()
	{
		itsMoveRequestTable = null;
		itsMoveRequestLength = 0;
		itsMoveRequestIndex = -1;
	}
	
	public override int MoveTest()
	{
		int theMove;
		Vector3 theVector;
		bool isTurn;
		
		theMove = -1;
		if (0 <= itsMoveRequestIndex)
		{
			isTurn = false;

			theVector = itsMoveRequestTable[itsMoveRequestIndex] - itsTransform.position;
			// Within 0.5 of a waypoint the NPC advances to the next one and turns toward it; after
			// the last one the index becomes -1 and -1 is returned.
			if (theVector.magnitude < 0.5f)
			{
				itsMoveRequestIndex = itsMoveRequestIndex + 1;
				if (itsMoveRequestIndex < itsMoveRequestLength)
				{
					isTurn = true;
					theVector = itsMoveRequestTable[itsMoveRequestIndex] - itsTransform.position;
				}
				else
				{
					itsMoveRequestIndex = -1;
				}
			}

			if (0 <= itsMoveRequestIndex) 
			{
				// Picks the dominant axis: 0 when z > |x|, 3 for strongly negative x, 1 for
				// strongly positive x, 2 for strongly negative z, e.g. (2,0,1) gives 1.
				if (theVector.x < theVector.z)
				{
					if (-theVector.x < theVector.z) theMove = 0;
					else theMove = 3;
				}
				else
				{
					if (-theVector.x < theVector.z) theMove = 1;
					else theMove = 2;
				}
			}
			
			if (isTurn) SetDirection(theMove);
		}
		
		return theMove;
	}
	
	public virtual void SetMoveRequest(Vector2[] theTable, bool theMode)
	{
		int i;
		int theBasementX;
		int theBasementZ;
		
		itsMoveRequestLength = theTable.Length;
		if (0 < itsMoveRequestLength)
		{
			// When theMode is true, points are offsets from the rounded current position;
			// otherwise they are absolute. For example, position (3.4,0,-1.6) with (1,2) gives
			// (4,0,0). All points are whole numbers at y 0.
			if (theMode)
			{
				theBasementX = Mathf.RoundToInt(itsTransform.position.x);
				theBasementZ = Mathf.RoundToInt(itsTransform.position.z);
			}
			else
			{
				theBasementX = 0;
				theBasementZ = 0;
			}
			
			itsMoveRequestTable = new Vector3[itsMoveRequestLength];
			for (i = 0; i < itsMoveRequestLength; ++i)
			{
				itsMoveRequestTable[i] = new Vector3(theBasementX + Mathf.RoundToInt(theTable[i].x), 0.0f, theBasementZ + Mathf.RoundToInt(theTable[i].y));
			}
			itsMoveRequestIndex = 0;
		}
		else
		{
			// An empty table clears the route and makes the NPC idle.
			itsMoveRequestTable = null;
			itsMoveRequestIndex = -1;
		}
	}
	
	public virtual bool GetMoveBusy() { return (0 <= itsMoveRequestIndex); }
	public virtual void ResetDirection() { SetDirection(itsInitialDirection); }
}
