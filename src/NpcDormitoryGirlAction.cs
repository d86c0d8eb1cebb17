/*
 * Girl NPC that, once SetDialog gives her a dialog, runs a phase machine in Start and reacts every
 * 0.1 seconds to the target's distance and direction. Phases 10 and 40 wait in place until the
 * target comes within range, then count an encounter and start a route. Route phases wait for the
 * motor to go idle, then take a finishing move if the target is far or on one side, or continue
 * the chase if it is close. Finishing phases 22, 31, 52 and 61 restore her facing and return to
 * phase 10 or 40, or end the loop when escape mode is off.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NpcDormitoryGirlAction : MonoBehaviour
{

	public GameObject itsTarget;

	private Transform itsTransform;
	private Transform itsTargetTransform;
	private NpcCharacterMotor itsCharacterMotor;
	private DialogDormitoryGirl itsDialog;
	/// <summary>
	/// Starts at 10 from Awake or 40 from SetDialog; every value assigned below has a matching case
	/// in Start.
	/// </summary>
	private int itsPhase;
	/// <summary>
	/// Stays false unless SetDialog's 80% branch copies the caller's flag into it.
	/// </summary>
	private bool itsEscapeMode;
	private Vector2[] itsMoves11;
	private Vector2[] itsMoves12;
	private Vector2[] itsMoves21;
	private Vector2[] itsMoves22;
	private Vector2[] itsMoves31;
	private Vector2[] itsMoves32;
	private Vector2[] itsMoves41;
	private Vector2[] itsMoves42;
	private Vector2[] itsMoves51;
	private Vector2[] itsMoves52;
	private Vector2[] itsMoves61;
	private Vector2[] itsMoves62;

	public NpcDormitoryGirlAction () {}

	public virtual void Awake ()
	{
		itsTransform = transform;
		itsTargetTransform = itsTarget.transform;
		itsCharacterMotor = (NpcCharacterMotor)GetComponent (typeof(NpcCharacterMotor));
		itsDialog = null;
		itsPhase = 10;
		itsEscapeMode = false;
		itsMoves11 = new Vector2[4];
		itsMoves11 [0] = new Vector2 (5, 0);
		itsMoves11 [1] = new Vector2 (5, 4);
		itsMoves11 [2] = new Vector2 (27, 4);
		itsMoves11 [3] = new Vector2 (27, 2);
		itsMoves12 = new Vector2[3];
		itsMoves12 [0] = new Vector2 (0, -6);
		itsMoves12 [1] = new Vector2 (27, -6);
		itsMoves12 [2] = new Vector2 (27, -4);
		itsMoves21 = new Vector2[4];
		itsMoves21 [0] = new Vector2 (3, 0);
		itsMoves21 [1] = new Vector2 (3, 4);
		itsMoves21 [2] = new Vector2 (25, 4);
		itsMoves21 [3] = new Vector2 (25, 2);
		itsMoves22 = new Vector2[1];
		itsMoves22 [0] = new Vector2 (-2, 0);
		itsMoves31 = new Vector2[1];
		itsMoves31 [0] = new Vector2 (0, -3);
		itsMoves32 = new Vector2[4];
		itsMoves32 [0] = new Vector2 (0, 2);
		itsMoves32 [1] = new Vector2 (-22, 2);
		itsMoves32 [2] = new Vector2 (-22, -2);
		itsMoves32 [3] = new Vector2 (-25, -2);
		itsMoves41 = new Vector2[3];
		itsMoves41 [0] = new Vector2 (0, -5);
		itsMoves41 [1] = new Vector2 (-27, -5);
		itsMoves41 [2] = new Vector2 (-27, -1);
		itsMoves42 = new Vector2[4];
		itsMoves42 [0] = new Vector2 (0, 5);
		itsMoves42 [1] = new Vector2 (-22, 5);
		itsMoves42 [2] = new Vector2 (-22, 1);
		itsMoves42 [3] = new Vector2 (-25, 1);
		itsMoves51 = new Vector2[3];
		itsMoves51 [0] = new Vector2 (0, -2);
		itsMoves51 [1] = new Vector2 (-27, -2);
		itsMoves51 [2] = new Vector2 (-27, 2);
		itsMoves52 = new Vector2[1];
		itsMoves52 [0] = new Vector2 (0, 3);
		itsMoves61 = new Vector2[1];
		itsMoves61 [0] = new Vector2 (0, 2);
		itsMoves62 = new Vector2[3];
		itsMoves62 [0] = new Vector2 (0, -4);
		itsMoves62 [1] = new Vector2 (27, -4);
		itsMoves62 [2] = new Vector2 (27, -2);
	}

	public virtual IEnumerator Start ()
	{
		Vector3	theTargetDirection;
		bool	theLoopFlag;

		// Because of this delay and the dialog wait below, the loop reads itsEscapeMode only after
		// SetDialog has supplied a dialog.
		yield return new WaitForSeconds (10);

		// ダイアログが設定されるまで待機
		while (!itsDialog) {
			// If SetDialog is never called with a dialog, this keeps polling once a second and the
			// patrol never starts.
			yield return new WaitForSeconds (1);
		}

		// 脱走モードを判定
		theLoopFlag = itsEscapeMode;
		// theLoopFlag is copied once, so if escape mode was off here the loop never runs; later
		// only a finishing phase clears it, and only when itsEscapeMode is false at that point.
		while (theLoopFlag) {
			switch (itsPhase) {

			case 10:
				theTargetDirection = itsTargetTransform.position - itsTransform.position;

				// 寝ている位置から
				if (theTargetDirection.x < -1) {

					// If the target is more than 1 unit toward -x, it must come within 3.5 and the
					// route is a random 40/60 pick. Otherwise the radius is 4.5 and the route is
					// chosen by direction.
					if (theTargetDirection.magnitude < 3.5f) {
						itsDialog.CountEncounter ();
						if (Random.value < 0.4f) {
							itsCharacterMotor.SetMoveRequest (itsMoves11, true);
							itsPhase = 11;
						} else {
							itsCharacterMotor.SetMoveRequest (itsMoves12, true);
							itsPhase = 12;
						}
					}

				} else {

					if (theTargetDirection.magnitude < 4.5f) {
						itsDialog.CountEncounter ();
						// For example, an offset of (2, 0, -3) gives -3 < -2 and selects
						// itsMoves11, while (2, 0, -1) selects itsMoves12.
						if (theTargetDirection.z < -theTargetDirection.x) {
							itsCharacterMotor.SetMoveRequest (itsMoves11, true);
							itsPhase = 11;
						} else {
							itsCharacterMotor.SetMoveRequest (itsMoves12, true);
							itsPhase = 12;
						}
					}

				}
				break;

				// 移動中(l11, 21)
			case 11:
			case 21:
				if (!itsCharacterMotor.GetMoveBusy ()) {
					theTargetDirection = itsTargetTransform.position - itsTransform.position;
	
					// A target beyond 8.05 or at positive z ends the chase. Between 4.5 and 8.05
					// with z at or below 0, neither branch fires and the phase is rechecked next
					// tick; for example, distance 6 at z -1 stays in 11.
					if ((theTargetDirection.magnitude > 8.05f) || (theTargetDirection.z > 0)) {
						// ドア前から脱した場合、何らかの予定が入っている(寝ていたり、Elder が居たり)
						itsCharacterMotor.SetMoveRequest (itsMoves31, true);
						itsPhase = 31;

					} else {
						if (theTargetDirection.magnitude < 4.5f) {
							// 装備ルートへ
							itsDialog.CountEncounter ();
							itsCharacterMotor.SetMoveRequest (itsMoves32, true);
							itsPhase = 32;
						}
					}
				}
				break;

				// 服脱ぎ場所への移動終了
			case 22:
				// 移動終了
				if (!itsCharacterMotor.GetMoveBusy ()) {
					// Only escape mode restarts the cycle; otherwise the flag is cleared and Start
					// ends after this tick's wait.
					if (itsEscapeMode) {
						// Defaultに向かう
						itsCharacterMotor.itsInitialDirection = NpcCharacterMotor.Direction.Up;
						itsCharacterMotor.ResetDirection ();
					} else {
						theLoopFlag = false;
					}
					itsPhase = 10;	// Work中に戻る
				}
				break;

				// ドア前からDefaultエリアへ
			case 31:
				if (!itsCharacterMotor.GetMoveBusy ()) {
					if (itsEscapeMode) {
						// Defaultに向かう
						itsCharacterMotor.itsInitialDirection = NpcCharacterMotor.Direction.Left;
						itsCharacterMotor.ResetDirection ();
					} else {
						theLoopFlag = false;
					}
					itsPhase = 40;	// Worker へ遷移
				}
				break;

			case 40:
				theTargetDirection = itsTargetTransform.position - itsTransform.position;
				// Phase 40 waits at the Worker spot: a target within 4.5 at positive z leads to
				// itsMoves41, and any other z leads to itsMoves42.
				if (theTargetDirection.magnitude < 4.5f) {
					itsDialog.CountEncounter ();
					if (theTargetDirection.z > 0) {
						itsCharacterMotor.SetMoveRequest (itsMoves41, true);
						itsPhase = 41;
					} else {
						itsCharacterMotor.SetMoveRequest (itsMoves42, true);
						itsPhase = 42;
					}
				}
				break;

				// 装備ルートへの移動
			case 32:
			case 42:
				if (!itsCharacterMotor.GetMoveBusy ()) {
					theTargetDirection = itsTargetTransform.position - itsTransform.position;
	
					// Same wait-or-branch check as phases 11 and 21, but with a 5.5 cutoff and x >
					// 0 as the condition to leave.
					if ((theTargetDirection.magnitude > 5.5f) || (theTargetDirection.x > 0)) {
						// Idleな
						itsCharacterMotor.SetMoveRequest (itsMoves22, true);
						itsPhase = 22;

					} else {
						if (theTargetDirection.magnitude < 4.5f) {
							// プレイヤー確認後、服脱ぎ場所へ
							itsDialog.CountEncounter ();
							itsCharacterMotor.SetMoveRequest (itsMoves21, true);
							itsPhase = 21;
						}
					}

				}
				break;

				// Defaultエリアへの移動(自室前経由)
			case 41:
			case 51:

				if (!itsCharacterMotor.GetMoveBusy ()) {
					theTargetDirection = itsTargetTransform.position - itsTransform.position;

					// Here a target beyond 5.5 or at negative z sends her to itsMoves61.
					if ((theTargetDirection.magnitude > 5.5f) || (theTargetDirection.z < 0)) {
						itsCharacterMotor.SetMoveRequest (itsMoves61, true);
						itsPhase = 61;

					} else {
						if (theTargetDirection.magnitude < 4.5f) {
							itsDialog.CountEncounter ();
							itsCharacterMotor.SetMoveRequest (itsMoves62, true);
							itsPhase = 62;
						}
					}

				}
				break;

				// Defaultエリアへの移動終了
			case 52:
				// 移動終了
				if (!itsCharacterMotor.GetMoveBusy ()) {
					if (itsEscapeMode) {
						itsCharacterMotor.itsInitialDirection = NpcCharacterMotor.Direction.Left;
						itsCharacterMotor.ResetDirection ();
					} else {
						theLoopFlag = false;
					}
					itsPhase = 40;	// work 中へ
				}
				break;

				// 自室前からDefaultエリアへの移動終了
			case 61:
				// 移動終了
				if (!itsCharacterMotor.GetMoveBusy ()) {
					if (itsEscapeMode) {
						itsCharacterMotor.itsInitialDirection = NpcCharacterMotor.Direction.Left;
						itsCharacterMotor.ResetDirection ();
					} else {
						theLoopFlag = false;
					}
					itsPhase = 10;	// Work中に戻る
				}
				break;

			case 12:
			case 62:
				if (!itsCharacterMotor.GetMoveBusy ()) {
					theTargetDirection = itsTargetTransform.position - itsTransform.position;
	
					// Uses the 8.05 cutoff, with negative z as the condition to leave.
					if ((theTargetDirection.magnitude > 8.05f) || (theTargetDirection.z < 0)) {
						// 自室前移動
						itsCharacterMotor.SetMoveRequest (itsMoves52, true);
						itsPhase = 52;

					} else {
						if (theTargetDirection.magnitude < 4.5f) {
							itsDialog.CountEncounter ();
							itsCharacterMotor.SetMoveRequest (itsMoves51, true);
							itsPhase = 51;
						}
					}

				}
				break;
			}

			// Every pass, including passes that only wait on the motor, sleeps 0.1 seconds, so the
			// distance checks run at most ten times a second.
			yield return new WaitForSeconds (0.1f);
		}
	}

	/// <summary>
	/// A null dialog is ignored. Otherwise, with 80% chance the escape flag is taken from the
	/// argument and Y is set to 0. Within that branch, 60% (48% overall) also places her at X 62, Z
	/// -24, facing left, in phase 40. In the other 20% itsEscapeMode keeps its value, so on a first
	/// call Start's loop never runs.
	/// </summary>
	public virtual void SetDialog (DialogDormitoryGirl theDialog, bool theEscapeMode)
	{
		if (theDialog) {
			itsDialog = theDialog;
			if (Random.value < 0.8f) {
				itsEscapeMode = theEscapeMode;
				itsCharacterMotor.SetPositionY (0);
				if (Random.value < 0.6f) {
					// Worker から開始
					itsCharacterMotor.SetPositionXZ (62, -24);
					itsCharacterMotor.itsInitialDirection = NpcCharacterMotor.Direction.Left;
					itsCharacterMotor.ResetDirection ();
					itsPhase = 40;
				}
			}
		}
	}

}
