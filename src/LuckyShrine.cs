/*
 * Keeps two luck flags, A and B, saved as the three-int table "06A02" holding A, B and a hold
 * value. Awake restores the flags only when the stored hold value is positive. This class always
 * writes hold as 0, so on the next Awake the flags it saved are cleared and saved again as 0.
 */
using UnityEngine;

public class LuckyShrine : MonoBehaviour {

	//===== Private Properties =====//

	private int itsLuckLevelA;
	private int itsLuckLevelB;
	private int itsLuckHold;


	//===== Internal Methods =====//

	public virtual void Awake() {

		int[] luckEntry;

		// Reading personal setting
		luckEntry = UserPrefsManager.GetIntTable("06A02");
		if (luckEntry != null) {
			if (0 < luckEntry[2]) {
				itsLuckLevelA = luckEntry[0];
				itsLuckLevelB = luckEntry[1];
			} else {
				itsLuckLevelA = 0;
				itsLuckLevelB = 0;
			}
		} else {
			itsLuckLevelA = 0;
			itsLuckLevelB = 0;
		}
		itsLuckHold = 0;

		SaveStatus();
	}

	//=== Public Methods ===//

	public virtual void SetLuck(int theIndex) {

		// Indexes other than 1 and 2 change nothing and save nothing.
		switch (theIndex) {
		case 1:
			itsLuckLevelA = 1;
			SaveStatus();
			if (Application.isEditor) print("LuckyShrine A");
			break;
		case 2:
			itsLuckLevelB = 1;
			SaveStatus();
			if (Application.isEditor) print("LuckyShrine B");
			break;
		}
	}

	public virtual bool RefLuck(int theIndex) {

		bool theFlag;

		switch (theIndex) {
		case 1:
			theFlag = (0 < itsLuckLevelA);
			break;
		case 2:
			theFlag = (0 < itsLuckLevelB);
			break;
		default:
			theFlag = false;
			break;
		}

		return theFlag;
	}


	//===== Private Methods =====//

	private void SaveStatus() {

		int[] luckEntry;

		luckEntry = new int[3];

		luckEntry[0] = itsLuckLevelA;
		luckEntry[1] = itsLuckLevelB;
		luckEntry[2] = itsLuckHold;
		UserPrefsManager.SetIntTable("06A02", luckEntry);
	}
}
