/*
 * Runs the hangar character who changes player settings. A first visit gives an introduction, and
 * later visits offer a menu of volume, meddler mode and, once SortieManager.itsShortLevel exceeds
 * 9, a game reset. Each action returns to a shorter follow-up menu until the player picks 0.
 * PlayerSettingManager handles volume and mode, SortieManager performs the reset, and the player
 * controller handles the final exit.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DialogHangarMedium : DialogManager {
	public SortieManager		itsSortieManager;
	public GamePlayerController1	itsPlayerController;
	private PlayerSettingManager	itsPlayerSettingManager;

	public override void DialogStart() {
		itsPlayerSettingManager = (PlayerSettingManager) GetComponent(typeof(PlayerSettingManager));
		StartCoroutine_Auto(PromptTestSequence());
	}

	private IEnumerator PromptTestSequence() {
		yield return new WaitForSeconds(2);
		// Two seconds after start, a prompt is raised for a character that has never been visited,
		// or once the short level is above 9.
		if (GetAccessCount(true) < 1) SetPrompt(true);
		if (9 < SortieManager.itsShortLevel)SetPrompt(true);
	}
	
	public override void DialogScenario(int theKey) {
		switch (itsDialogPhase) {
		case 1:
			if (GetAccessCount(false) < 2) {
				itsDialogData = "2こんちは。";
				// On the first visit of a session, a persistent count below 2 gives the
				// introduction; otherwise the reset notice appears if the reset is unlocked, and
				// otherwise the dialog goes straight to the menu. Repeat visits within a session
				// go straight to the menu.
				if (GetAccessCount(true) < 2) {
					itsDialogPhase = 3;
				} else if (9 < SortieManager.itsShortLevel) {
					itsDialogPhase = 4;
				} else {
					itsDialogPhase = 10;
				}
			} else {
				itsDialogData = "4 ";
				itsDialogPhase = 10;
			}
			break;

		case 3:
			switch (itsDialogStep) {
			case 1:
				itsDialogData = "2僕は、ここで神の使いをやってるドンドコだよ。";
				break;
			case 2:
				itsDialogData = "2神の使いって、動作設定の仲介をしてるだけだけど。";
				break;
			case 3:
				itsDialogData = "2“音量” や “お節介モード” の設定を変更したい時は僕に言ってね。";
				itsDialogPhase = 10;
				break;
			default:
				itsDialogPhase = 10;
				break;
			}
			break;
			
		case 4:
			switch (itsDialogStep) {
			case 1:
				itsDialogData = "2ゲームはクリアしてるから、リセット可能だよ。";
				break;
			case 2:
				itsDialogData = "2リセット後は最初のエリアから再開するけど、現在の装備等は保存されるから";
				break;
			case 3:
				itsDialogData = "2ゲームの進行は随分楽になると思うよ。";
				itsDialogPhase = 10;
				break;
			default:
				itsDialogPhase = 10;
				break;
			}
			break;
		
		case 10:
			itsDialogData = "2それで、用件は何だい。";
			itsDialogPhase = 11;
			break;
			
		case 11:
			// Option 3 is listed only when the reset is unlocked, and phase 12 checks the same
			// condition again before it accepts that key.
			if (9 < SortieManager.itsShortLevel) {
				itsDialogData = "3０：挨拶しただけです。 ／ １：音量調節 ／ ２：お節介モード ／ ３：リセット";			
			} else {
				itsDialogData = "3０：挨拶しただけです。 ／ １：音量調節 ／ ２：お節介モード";						
			}
			itsDialogPhase = 12;
			break;
		case 12:
			// Keys with no case, and key 3 while the reset is locked, leave the phase at 12, so
			// the menu keeps waiting for a valid choice.
			switch (theKey) {
			case 0:
				itsDialogData = "1挨拶しただけです。";
				itsDialogPhase = 13;
				break;
			case 1:
				itsDialogData = "1音量調節";
				itsDialogPhase = 30;
				break;
			case 2:
				itsDialogData = "1お節介モード";
				itsDialogPhase = 40;
				break;
			case 3:
				if (9 < SortieManager.itsShortLevel) {
					itsDialogData = "1リセット";
					itsDialogPhase = 50;
				}
				break;
			}
			break;

		case 13:
			itsDialogData = "2それは御丁寧にどうも。";
			itsDialogPhase = 99999;
			break;
	
		case 20:
			itsDialogData = "2他に何か。";
			itsDialogPhase = 21;
			break;
			
		case 21:
			if (9 < SortieManager.itsShortLevel) {
				itsDialogData = "3０：もう無いです。 ／ １：音量調節 ／ ２：お節介モード ／ ３：リセット";			
			} else {
				itsDialogData = "3０：もう無いです。 ／ １：音量調節 ／ ２：お節介モード";						
			}
			itsDialogPhase = 22;
			break;
		case 22:
			switch (theKey) {
			case 0:
				itsDialogData = "1もう無いです。";
				itsDialogPhase = 23;
				break;
			case 1:
				itsDialogData = "1音量調節";
				itsDialogPhase = 30;
				break;
			case 2:
				itsDialogData = "1お節介モード";
				itsDialogPhase = 40;
				break;
			case 3:
				if (9 < SortieManager.itsShortLevel) {
					itsDialogData = "1リセット";
					itsDialogPhase = 50;
				}
				break;
			}
			break;

		case 23:
			itsDialogData = "2また何か有れば何時でも言ってね。";
			itsDialogPhase = 99999;
			break;

		case 30:
			itsDialogData = "2それじゃあ、僕が神楽を舞ってる間に調整してね。";
			itsDialogPhase = 31;
			break;
		case 31:
			itsPlayerSettingManager.StartVolumeSetting();
			itsDialogData = "3上下の矢印キーで調整して数字の０キーで終了します。";
			itsDialogPhase = 32;
			break;
		case 32:
			// Until key 0 arrives, the phase stays at 32 and the volume adjustment stays active.
			if (theKey == 0) {
				itsPlayerSettingManager.EndVolumeSetting();
				itsDialogData = "0音量設定終了";
				itsDialogPhase = 20;
			}
			break;

		case 40:
			// The same ToggleMeddlerMode call serves both clearing and setting; the flag read here
			// decides which text and branch lead to it.
			if (PlayerSettingManager.isMeddlerMode) {
				switch (itsDialogStep) {
				case 1:
					itsDialogData = "2現在、お節介モードだよ。";
					break;
				case 2:
					itsDialogData = "2お節介モードを解除すると、一部の操作ガイドが出なくなるよ。";
					itsDialogPhase = 41;
					break;
				default:
					itsDialogPhase = 41;
					break;
				}
			} else {
				itsDialogData = "2お節介モードは解除されてるよ。";
				itsDialogPhase = 44;
			}
			break;
		case 41:
			itsDialogData = "3０：そのまま。 ／ １：解除します。";
			itsDialogPhase = 42;
			break;
		case 42:
			if (0 < theKey) {
				itsPlayerSettingManager.ToggleMeddlerMode();
				itsDialogData = "1解除します。";
				itsDialogPhase = 43;
			} else {
				itsDialogData = "1そのまま。";
				itsDialogPhase = 20;
			}
			break;
		case 43:
			itsDialogData = "2はい、解除したよ。";
			itsDialogPhase = 20;
			break;
		case 44:
			itsDialogData = "3０：そのまま。 ／ １：設定します。";
			itsDialogPhase = 45;
			break;
		case 45:
			if (0 < theKey) {
				itsPlayerSettingManager.ToggleMeddlerMode();
				itsDialogData = "1設定します。";
				itsDialogPhase = 46;
			} else {
				itsDialogData = "1そのまま。";
				itsDialogPhase = 20;
			}
			break;
		case 46:
			itsDialogData = "2はい、設定したよ。";
			itsDialogPhase = 20;
			break;

		case 50:
			itsDialogData = "2本当にリセットするのかい。";
			itsDialogPhase = 51;
			break;
		case 51:
			itsDialogData = "3０：そのまま。 ／ １：リセットします。";
			itsDialogPhase = 52;
			break;
		case 52:
			if (0 < theKey) {
				// ResetGame runs as soon as the player confirms, before the closing lines; the
				// steps that follow only pad the dialog before the exit.
				itsSortieManager.ResetGame();
				itsDialogData = "1リセットします。";
				itsDialogPhase = 53;
			} else {
				itsDialogData = "1そのまま。";
				itsDialogPhase = 20;
			}
			break;
		case 53:
			switch (itsDialogStep) {
			case 1:
				itsDialogData = "2では、処理の都合が有るから一旦終了するよ。";
				break;
			case 2:
				itsDialogData = "0　：";
				break;
			case 3:
				itsDialogData = "0　：";
				break;
			case 4:
				itsDialogData = "0　：";
				break;
			case 5:
				itsDialogData = "0　：";
				break;
			case 6:
				itsDialogData = "0　：";
				break;
			case 7:
				itsDialogData = "0　：";
				break;
			default:
				// Steps 2 to 7 show filler lines; the first step past them calls GobackRequest and
				// ends the dialog.
				itsPlayerController.GobackRequest();
				itsDialogData = "0　：";
				itsDialogPhase = 99999;
				break;
			}
			break;
		
		default:
			itsDialogData = string.Empty;
			itsDialogPhase = 0;
			break;
		}
	}
	
	public override void DialogIn() {
		SetDirection(-2);
	}
	
	public override void DialogOut() {
		SetDirection(-1);
	}
	
	public override int GetDialogId() {
		return 2;
	}
}
