/*
 * Gives a short refusal when the player reaches a blocked passage, with the wording chosen by
 * itsDialogCount.
 */
using UnityEngine;

[System.Serializable]
public class DialogDeadend : DialogManager {
	public override void DialogScenario(int theKey) {
		switch (itsDialogPhase) {
		case 1:
			switch (itsDialogCount) {
			case 1:
				switch (itsDialogStep) {
				case 1:
					itsDialogData = "0通路は基地の外部に続いていますが、";
					break;
				case 2:
					itsDialogData = "0これより先には進めません。";
					// Phase 99999 matches no case, so the next call takes the default branch,
					// which clears the text and resets the phase to 0.
					itsDialogPhase = 99999;
					break;
				default:
					itsDialogPhase = 99999;
					break;
				}
				break;
			case 33:
				itsDialogData = "0ニャーゴ。";
				itsDialogPhase = 99999;
				break;
			default:
				itsDialogData = "0これより先には進めません。";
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
}
