/*
 * Answers collision queries for one field cell. itsType 0 returns up, and types 2 to 5 each turn
 * two incoming directions into a diagonal vector. Every other case returns zero. A turn is
 * cancelled when a one-unit raycast along its side offset hits something. The direction of the
 * latest query is kept so PlayerCollision can pass it to the linked NpcController.
 */
using UnityEngine;

[System.Serializable]
public class FieldCollisionAction : MonoBehaviour
{
	public int itsType;
	public NpcController itsNpcController;
	private int itsCollisionDirection;
	
	public virtual void Awake()
	{
		// Stays -1 until FieldCollision runs, and PlayerCollision forwards it as is.
		itsCollisionDirection = -1;
	}
	
	public virtual Vector3 FieldCollision(int theDirection)
	{
		Vector3 dir;
		Vector3 pos = new Vector3();
		itsCollisionDirection = theDirection;
		dir = Vector3.zero;
		// Example: type 2 entered from direction 2 yields (1,0,-1) and probes (1,0,0). Directions
		// 0 and 1 leave the result at zero, and type 1 always yields zero.
		if (1 < itsType)
		{
			switch (itsType)
			{
				case 2:
				switch (theDirection)
				{
					case 2:
					dir = new Vector3(1, 0, -1);
					pos = new Vector3(1, 0, 0);
					break;
					
					case 3:
					dir = new Vector3(-1, 0, 1);
					pos = new Vector3(0, 0, 1);
					break;
				}
				break;
				
				case 3:
				switch (theDirection)
				{
					case 3:
					dir = new Vector3(-1, 0, -1);
					pos = new Vector3(0, 0, -1);
					break;
					
					case 0:
					dir = new Vector3(1, 0, 1);
					pos = new Vector3(1, 0, 0);
					break;
				}
				break;
				
				case 4:
				switch (theDirection)
				{
					case 0:
					dir = new Vector3(-1, 0, 1);
					pos = new Vector3(-1, 0, 0);
					break;
					
					case 1:
					dir = new Vector3(1, 0, -1);
					pos = new Vector3(0, 0, -1);
					break;
				}
				break;
				
				case 5:
				switch (theDirection)
				{
					case 1:
					dir = new Vector3(1, 0, 1);
					pos = new Vector3(0, 0, 1);
					break;
					
					case 2:
					dir = new Vector3(-1, 0, -1);
					pos = new Vector3(-1, 0, 0);
					break;
				}
				break;
			}
			// Only a nonzero turn is probed, and a hit within one unit turns it back into zero.
			if ((dir != Vector3.zero) && Physics.Raycast(transform.position, pos, 1))
			{
				print("collide!");
				dir = Vector3.zero;
			}
		}
		if (0 == itsType)
		{
			dir = Vector3.up;
		}
		return dir;
	}
	
	public virtual DialogManager PlayerCollision(Transform theTransform)
	{
		DialogManager aDialogManager;
		aDialogManager = null;
		// Without an NpcController the result is null.
		if (itsNpcController)
		{
			aDialogManager = itsNpcController.PlayerCollision(theTransform, itsCollisionDirection);
		}
		return aDialogManager;
	}
	
	public virtual void Main()
	{
	}
}
