/*
 * Runs the girl's conversation, gated by a friendliness score kept in status vector 0 and a
 * rotating speech position kept in status vector 1. Below 30 she only flees. Otherwise the first
 * visit of each session raises the score and unlocks extra lines at some levels, and at the cap of
 * 45 she offers a mini-game through MiniGameManager or says a line from itsWordData.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DialogDormitoryGirl : DialogManager {
	public LuckyShrine	itsLuckyShrine;	

	public TextAsset	itsWordData;
	
	private NpcDormitoryGirlAction	itsAction;
	private MiniGameManager			itsMiniGameManager;
	
	private int						itsFriendlyLevel;
	private int						itsEncounterCount;
	private bool					itsEscapeMode;
	private string[]				itsSpeechTable;
	private int						itsSpeechSize;
	private int						itsSpeechIndex;
	
	public override void DialogStart() {
		SetupSpeechTable();
		// StartCoroutine runs SetupSequence up to its first yield at once, so the fields are ready
		// before any DialogScenario call; only SetDialog and the luck bonus wait 2.1 seconds.
		StartCoroutine_Auto(SetupSequence());
	}
	
	private IEnumerator SetupSequence() {
		itsAction = (NpcDormitoryGirlAction) GetComponent(typeof(NpcDormitoryGirlAction));
		itsMiniGameManager = (MiniGameManager) GetComponent(typeof(MiniGameManager));

		itsFriendlyLevel = Mathf.Clamp(GetStatusVector(0), -10, 45);
		itsEncounterCount = 0;
		// itsEscapeMode is fixed for the session; changes to the score from CountEncounter or the
		// flee branch take effect only at the next DialogStart.
		itsEscapeMode = (itsFriendlyLevel < 30) ? true : false;
		
		itsSpeechIndex = GetStatusVector(1);
		if (itsSpeechIndex < 1) {
			itsSpeechIndex = 1;
			SetStatusVector(1, itsSpeechIndex);
		}
		
		yield return new WaitForSeconds(2.1f);
		itsAction.SetDialog(this, itsEscapeMode);
		if (39 < itsFriendlyLevel) itsLuckyShrine.SetLuck(2);
	}
	
	private void SetupSpeechTable() {
		// Splits on any whitespace and drops the empty pieces (a trailing newline, CRLF), so each
		// word or line of the asset becomes one speech entry.
		itsSpeechTable = itsWordData.text.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
		itsSpeechSize = itsSpeechTable.Length;
		if (Application.isEditor) print("Word_7 Size=" + itsSpeechSize.ToString());
	}
		
	public override void DialogScenario(int theKey) {
		string speech;

		if (itsEscapeMode) {
			switch (itsDialogPhase) {
			case 1:
				// Fleeing drops the stored score to the minimum of -10, so she is in escape mode
				// on later loads as well.
				itsFriendlyLevel = -10;
				SetStatusVector(0, itsFriendlyLevel);
				itsDialogData = "2ビャーッ。";
				itsDialogPhase = 99999;
				break;
			default:
				itsDialogData = string.Empty;
				itsDialogPhase = 0;
				break;
			}
		} else {
			switch (itsDialogPhase) {
			case 1:
				if (GetAccessCount(false) < 2) {
					if (itsFriendlyLevel < 45) {
						itsFriendlyLevel++;
						SetStatusVector(0, itsFriendlyLevel);
						print(itsFriendlyLevel);
						if (itsFriendlyLevel < 36) {
							itsDialogData = "2・・・・・";
							itsDialogPhase = 99999;
						} else {
							itsDialogData = "2こんにちは。";
							// Using the level as the next phase gives an extra line only at 37,
							// 39, 41 and 43; the even levels fall to the default branch and end.
							// For example, a stored 38 becomes 39, and she mentions the work.
							itsDialogPhase = itsFriendlyLevel;
						}							
					} else {
						itsDialogData = "2こんにちは。";
						itsDialogPhase = (Random.value < 0.8f) ? 45 : 99999;
					}
				} else {
					if (itsFriendlyLevel < 37) {
						itsDialogData = "2・・・・・";
						itsDialogPhase = 99999;						
					} else if (itsFriendlyLevel < 45) {
						itsDialogData = "2はーい。";
						itsDialogPhase = 99999;						
					} else {
						switch (itsDialogStep) {
						case 1:
							itsDialogData = "2ゲームして遊んでくれる？";
							break;
						case 2:
							itsDialogData = "3０：いいえ。 ／ １：はい。";
							itsDialogPhase = 51;
							break;
						default:
							itsDialogPhase = 51;
							break;
						}
					}
				}
				break;

			case 37:
				itsDialogData = "2ママがね、ボレさんは怖くないからって言ってたの。";
				itsDialogPhase = 99999;						
				break;
	
			case 39:
				itsDialogData = "2お仕事、大変なんだってね。";
				itsDialogPhase = 99999;						
				break;

			case 41:
				itsDialogData = "2お仕事がうまくいくように、お祈りしておいたよ。";
				itsDialogPhase = 99999;						
				break;
			
			case 43:
				itsDialogData = "2長老のおじいちゃんの昔話は難しくて分からないよ。";
				itsDialogPhase = 99999;						
				break;
	
			case 45:
				// itsSpeechIndex is 1-based; past the table end she says a fallback line, and the
				// index restarts from 0 before it steps.
				if (itsSpeechSize < itsSpeechIndex) {
					itsDialogData = "2気持ち悪〜ぃ。" + itsSpeechIndex;
					itsSpeechIndex = 0;
				} else {
					itsDialogData = "2" + itsSpeechTable[itsSpeechIndex - 1];
					if (Application.isEditor) print("Word_7 " + itsSpeechIndex);
				}
				itsDialogPhase = 99999;						
				itsSpeechIndex = itsSpeechIndex + Random.Range(5, 8);
				// Each line advances 5 to 7 entries and wraps by modulo: with 100 entries, 98 plus
				// 6 is 104, which becomes 4. The position is saved for the next session.
				if (itsSpeechSize < itsSpeechIndex) itsSpeechIndex %= itsSpeechSize;
				SetStatusVector(1, itsSpeechIndex);
				break;

			case 51:
				if (0 < theKey) {
					itsDialogData = "1はい。";
					itsMiniGameManager.OpenGame();
					itsDialogPhase = 52;
				} else {
					itsDialogData = "1いいえ。";
					itsDialogPhase = 54;
				}
				break;
			
			case 52:
				// Help lines show one per step until GetHelpString returns an empty string; then
				// the controls line moves the dialog to phase 53.
				speech = itsMiniGameManager.GetHelpString(itsDialogStep);
				if (0 < speech.Length) {
					itsDialogData = "0" + speech;
				} else {
					itsDialogData = "3マウスで操作してください。何時でも数字の０キーで中断･終了します。";
					itsDialogPhase = 53;
				}
				break;
			case 53:
				// Any other key leaves the phase and text unchanged, so the game stays open until
				// key 0 arrives.
				if (theKey == 0) {
					itsMiniGameManager.CloseGame();
					itsDialogData = "0終了しました。";
					itsDialogPhase = 54;
				}
				break;

			case 54:
				itsDialogData = "2また遊んでね。";
				itsDialogPhase = 99999;						
				break;

			default:
				itsDialogData = string.Empty;
				itsDialogPhase = 0;
				break;
			}
		}
	}
	
	public override void DialogIn() {
		if (!itsEscapeMode) SetDirection(-2);
	}
	
	public override void DialogOut() {
		if (!itsEscapeMode) SetDirection(-1);
	}
	
	public override int GetDialogId() {
		return 7;
	}

	public virtual void CountEncounter() {
		itsEncounterCount++;
		// Each encounter adds 3 minus the running count, giving +2, then +1, then 0, then -1 and
		// so on, and the result is saved at once.
		itsFriendlyLevel = itsFriendlyLevel + (3 - itsEncounterCount);
		SetStatusVector(0, itsFriendlyLevel);
		print(itsEncounterCount + " " + itsFriendlyLevel);
	}
}
