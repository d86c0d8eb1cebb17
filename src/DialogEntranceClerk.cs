/*
 * Runs the entrance clerk's conversation, picking a script from GetAccessCount(false): a greeting
 * first, a remark about the job next, and lines from a word table on the third and later visits.
 * On the date that CalenderManager tests as APRILFOOL, the first two scripts use other lines.
 */
using UnityEngine;

[System.Serializable]
public class DialogEntranceClerk : DialogManager {
	public TextAsset	itsWordData;
	
	private string[]	itsSpeechTable;
	private int			itsSpeechSize;
	private int			itsSpeechIndex;
	
	private bool 		isAprilFool;

	public override void DialogStart() {
		isAprilFool = CalenderManager.TestDate(CalenderManagerDateType.APRILFOOL);
		SetupSpeechTable();
		itsSpeechIndex = GetStatusVector(0);
		if (itsSpeechIndex < 1) {
			// A missing or zero stored index starts at a random entry from 1 to 9, because the
			// integer Random.Range excludes 10.
			itsSpeechIndex = Random.Range(1, 10);
			SetStatusVector(0, itsSpeechIndex);
		}
	}
	
	private void SetupSpeechTable() {
		itsSpeechTable = itsWordData.text.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
		itsSpeechSize = itsSpeechTable.Length;
		if (Application.isEditor) print("Word_8 Size=" + itsSpeechSize.ToString());
	}
	
	public override void DialogScenario(int theKey) {
		switch (itsDialogPhase) {
		case 1:
			itsDialogData = "4 ";
			// Counts of 1, 2, and 3 or more map to phases 10, 20 and 30.
			itsDialogPhase = Mathf.Min(GetAccessCount(false),3) * 10;
			break;
		case 10:
			if (isAprilFool) {
				switch (itsDialogStep) {
				case 1:
					itsCharacterMotor.SetJump(0.2f);
					itsDialogData = "2ギャハハハハッハッ。イーッヒッヒッヒッ。";
					break;
				case 2:
					itsDialogData = "2ブォ、ブフォ、ブファハハハハァ。";
					break;
				case 3:
					itsDialogData = "2ァ・・・・。";
					break;
				case 4:
					itsDialogData = "2いや、失礼しました。何だか無性に楽しくなってしまったものですから。";
					itsDialogPhase = 99999;
					break;
				default:
					itsDialogPhase = 99999;
					break;
				}
			} else {
				switch (itsDialogStep) {
				case 1:
					itsDialogData = "2ご苦労さんです。";
					break;
				case 2:
					itsDialogData = "2今日は、お散歩ですか。";
					itsDialogPhase = 99999;
					break;
				default:
					itsDialogPhase = 99999;
					break;
				}
			}
			break;
		case 20:
			if (isAprilFool) {
				switch (itsDialogStep) {
				case 1:
					itsDialogData = "2ここに人が来る事なんて滅多に無いから油断してましたよ。";
					break;
				case 2:
					itsDialogData = "2受付は、本当に暇ですからね。";
					itsDialogPhase = 99999;
					break;
				default:
					itsDialogPhase = 99999;
					break;
				}
			} else {
				switch (itsDialogStep) {
				case 1:
					itsDialogData = "2受付の仕事なんて暇ですよ。";
					break;
				case 2:
					itsDialogData = "2実際、人が来る事なんて滅多に無いですからね。";
					itsDialogPhase = 99999;
					break;
				default:
					itsDialogPhase = 99999;
					break;
				}
			}
			break;
		case 30:
			// Past the end of the table, the clerk says a fallback line and the index restarts
			// from 0 before it steps.
			if (itsSpeechSize < itsSpeechIndex) {
				itsDialogData = "2何だか気分が悪いです。" + itsSpeechIndex;
				itsSpeechIndex = 0;
			} else {
				itsDialogData = "2" + itsSpeechTable[itsSpeechIndex - 1];
				if (Application.isEditor) print("Word_8 " + itsSpeechIndex);
			}
			itsDialogPhase = 99999;
			itsSpeechIndex = itsSpeechIndex + Random.Range(3, 7);
			// The index steps 3 to 6 entries and wraps by subtracting the table size rather than
			// by modulo: with 50 entries, 48 plus 4 is 52, which becomes 2. The result is saved in
			// status vector 0.
			if (itsSpeechSize < itsSpeechIndex) itsSpeechIndex = itsSpeechIndex - itsSpeechSize;
			SetStatusVector(0, itsSpeechIndex);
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
		return 8;
	}
}
