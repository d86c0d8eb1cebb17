/*
 * Drives the elder's conversation as a phase machine over successive DialogScenario calls. The
 * first two meetings get fixed lines. Later meetings get one progress-based greeting per
 * DialogStart, then knowledge-base answers keyed by theKey until none remain, after which the
 * elder walks off through NpcDormitoryElderAction and the dialog waits on distance before it ends.
 */
using UnityEngine;

[System.Serializable]
public class DialogDormitoryElder : DialogManager {
	private KnowledgeBaseManager	itsKnowledgeBase;
	private NpcDormitoryElderAction	itsAction;
	
	private bool					isMoving;
	private bool					isGreeting;
	
	public override void DialogStart() {
		itsKnowledgeBase = (KnowledgeBaseManager) GetComponent(typeof(KnowledgeBaseManager));
		itsAction = (NpcDormitoryElderAction) GetComponent(typeof(NpcDormitoryElderAction));
		isMoving = false;
		// isGreeting lets the progress-based greeting play only once until DialogStart runs again.
		isGreeting = true;
	}

	public override void DialogScenario(int theKey) {
		string speech;
		switch (itsDialogPhase) {
		case 1:
			if (GetAccessCount(false) < 2) {
				itsDialogData = "2おや、いらっしゃい。";
			} else {
				itsDialogData = "4 ";
			}
			itsDialogPhase = 2;
			break;
		case 2:
			switch (GetAccessCount(true)) {
			case 1:
				itsDialogData = "2初にお目に掛かります。ボレさんでしたかな。";
				itsDialogPhase = 99999;
				break;
			case 2:
				itsDialogData = "2ボレさん、本当に名前は思い出せんのですか。";
				itsDialogPhase = 12;
				break;
			default:
				if (isGreeting) {
					if (SortieManager.itsLongLevel < 10) {
						if (SortieManager.itsTotalBattleCount < 1) {
							itsDialogData = "2まだ作業には出られておらぬのですな。";
						} else {
							itsDialogData = "2もう作業には慣れましたかな。";
						}
					} else {
						if (SortieManager.itsLastBattleResult < 0) {
							itsDialogData = "2作業の具合はいかがですな。";
						} else {
							itsDialogData = "2作業の方は順調のようですな。";
						}
					}
					itsDialogPhase = 99999;
					isGreeting = false;
				} else {
					// A non-empty answer keeps phase 2, so each following call looks up the next
					// key. An answer of "." ends the talk, and an empty or null answer starts the
					// farewell.
					speech = itsKnowledgeBase.GetData(theKey);
					if (!string.IsNullOrEmpty(speech)) {
						if (speech != ".") {
							itsDialogData = "2" + speech;
						} else {
							itsDialogData = "4 ";
							itsDialogPhase = 99999;
						}
					} else {
						itsDialogData = "4 ";
						itsDialogPhase = 90;
					}
				}
				break;
			}
			break;
			
		case 12:
			itsDialogData =  "2いくら便宜上とはいえ『亡霊』などと呼ぶのは如何かと思いますが。";
			itsDialogPhase = 99999;
			break;

		case 90:
			switch (itsDialogStep) {
			case 1:
				// The integer Random.Range excludes its maximum, so the threshold is 6 to 10 and
				// is drawn fresh for each farewell.
				if (GetAccessCount(false) < Random.Range(6, 11)) {
					itsDialogData = "2ちょっと疲れてきましたな。今日はもう休むとします。";					
				} else {
					itsDialogData = "2お喋りが長くなってしまいましたな。今日はもうおしまい。";					
				}
				isMoving = true;
				itsAction.StartCoroutine_Auto(itsAction.GoBack());
				break;
			default:
				itsDialogData = "4 ";
				// After the farewell line, each step waits until GetTargetDirection has a
				// magnitude above 1.5, then moves to the good-night line, which in turn waits for
				// 2.5.
				if (!(1.5f >= GetTargetDirection().magnitude)) itsDialogPhase = 91;
				break;
			}
			break;
			
		case 91:
			switch (itsDialogStep) {
			case 1:
				itsDialogData = "2おやすみ。";
				break;
			default:
				itsDialogData = "4 ";
				if (!(2.5f >= GetTargetDirection().magnitude)) itsDialogPhase = 99999;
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
		// isMoving is not cleared in this class, so once the elder starts walking back, DialogIn
		// and DialogOut stop turning him until DialogStart runs again.
		if (!isMoving) SetDirection(-2);
	}
	
	public override void DialogOut() {
		if (!isMoving) SetDirection(-1);
	}
	
	public override int GetDialogId() {
		return 6;
	}
}
