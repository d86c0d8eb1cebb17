/*
 * Elder NPC that may appear shortly after load and, when GoBack runs as a coroutine, walks to a
 * door, opens it, steps through, closes it and moves away. itsPhase gates the sequence: Start sets
 * it to 1 only in its 90% branch. GoBack acts only in phase 1 and moves the phase to 2 at once, so
 * a second call does nothing. The route depends on the target's position, and the door is a scene
 * object looked up by name.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NpcDormitoryElderAction : MonoBehaviour
{

	public GameObject itsTarget;

	private Transform itsTransform;
	private Transform itsTargetTransform;
	private NpcCharacterMotor itsCharacterMotor;
	/// <summary>
	/// 0 until Start's random check passes, 1 while GoBack may run, 2 once GoBack has begun.
	/// </summary>
	private int itsPhase;
	private Vector2[] itsMoves1;
	private Vector2[] itsMoves2;
	private Vector2[] itsMoves3;

	public NpcDormitoryElderAction () {}

	public virtual void Awake ()
	{
		itsTransform = transform;
		itsTargetTransform = itsTarget.transform;
		itsCharacterMotor = (NpcCharacterMotor)GetComponent (typeof(NpcCharacterMotor));
		itsPhase = 0;
		itsMoves1 = new Vector2[3];
		itsMoves1 [0] = new Vector2 (-2, 0);
		itsMoves1 [1] = new Vector2 (-2, 3);
		itsMoves1 [2] = new Vector2 (-5, 3);
		itsMoves2 = new Vector2[4];
		itsMoves2 [0] = new Vector2 (0, 1);
		itsMoves2 [1] = new Vector2 (-2, 1);
		itsMoves2 [2] = new Vector2 (-2, 3);
		itsMoves2 [3] = new Vector2 (-5, 3);
		itsMoves3 = new Vector2[1];
		itsMoves3 [0] = new Vector2 (0, 1);
	}

	public virtual IEnumerator Start ()
	{
		yield return new WaitForSeconds (0.5f);
		if (Random.value < 0.9f) {
			itsCharacterMotor.SetPositionY (0);
			itsPhase = 1;
		}
	}

	public virtual IEnumerator GoBack ()
	{
		FieldLockedDoorAction theDoorAction;

		if (itsPhase == 1) {
			// The route is picked by the x offset from this NPC to the target: an offset of -0.3
			// is at least -0.5 and selects itsMoves1, while -2 selects itsMoves2.
			itsCharacterMotor.SetMoveRequest (((itsTargetTransform.position - itsTransform.position).x >= -0.5f) ? itsMoves1 : itsMoves2, true);
			itsPhase = 2;
			// Polling of GetMoveBusy starts only after this one-second pause, then repeats every
			// 0.1 seconds until the motor is idle.
			yield return new WaitForSeconds (1);
			while (itsCharacterMotor.GetMoveBusy()) {
				yield return new WaitForSeconds (0.1f);
			}
			itsCharacterMotor.SetDirection (NpcCharacterMotor.Direction.Up);
			yield return new WaitForSeconds (0.5f);
			theDoorAction = (FieldLockedDoorAction)GameObject.Find ("DormitoryLockedDoor1").GetComponent (typeof(FieldLockedDoorAction));
			// If the door object has no FieldLockedDoorAction, the open, walk and close steps are
			// skipped and the elder goes straight to Y -100.
			if (theDoorAction) {
				theDoorAction.DoorOpen (true);
				while (true) {
					yield return null;
					if (theDoorAction.RefDoorStatus () == FieldLockedDoorAction.eStatus.Open) {
						break;
					}
				}
				itsCharacterMotor.SetMoveRequest (itsMoves3, true);
				while (true) {
					yield return null;
					if (!itsCharacterMotor.GetMoveBusy ()) {
						break;
					}
				}
				theDoorAction.DoorOpen (false);
				while (true) {
					yield return null;
					if (theDoorAction.RefDoorStatus () == FieldLockedDoorAction.eStatus.Close) {
						break;
					}
				}
			}
			itsCharacterMotor.SetPositionY (-100);
		}
	}

}
