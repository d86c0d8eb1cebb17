/*
 * Hands out knowledge texts one word at a time through GetData, choosing which texts to show in a
 * session and saving progress in the int table "05A99" as access count and last shown index plus
 * one. The first call in a session increments the access count, builds the pool (set A, plus set B
 * when SortieManager.itsLongLevel exceeds 10) and a random session order. Later calls step through
 * the current text's words, return "." after the last word, then move to the next entry in the
 * table. Once the table is used up, GetData returns null.
 */
using UnityEngine;

public class KnowledgeBaseManager : MonoBehaviour {

	//===== Public Properties =====//

	public TextAsset[] itsKnowledgeBaseA;
	public int         itsKnowledgeBoundA;

	public TextAsset[] itsKnowledgeBaseB;
	public int         itsKnowledgeBoundB;

	public int         itsTestIndex = 0;


	//===== Private Properties =====//

	private           TextAsset[] itsKnowledgeBase;
	private           int         itsKnowledgeBound;

	private           int         itsAccessCount;
	private           int         itsKnowledgeCurrent;

	private           int         itsKnowledgeIndex;
	private           int         itsSessionCount;
	private           int         itsSessionLimit;

	private           int[]       itsSessionTable;

	private           string[]    itsKnowledgeTexts;
	private           int         itsKnowledgeSize;

	// MEMO: A = 0, B1 = 1, B2 = 2
	private           int         itsPhase;


	//=====  Internal Methods  =====//

	public virtual void Awake() {

		int[] knowledgeEntry;

		// Reading personal setting
		knowledgeEntry = UserPrefsManager.GetIntTable("05A99");
		if (knowledgeEntry != null) {
			itsAccessCount = knowledgeEntry[0];
			// Stored value is index plus one, so a stored 0 becomes -1, meaning no text shown yet.
			itsKnowledgeCurrent = knowledgeEntry[1] - 1;
		} else {
			itsAccessCount = 0;
			itsKnowledgeCurrent = -1;
			UserPrefsManager.SetStringEntry("05A99", "0 0");
		}
		itsSessionCount = 0;

		itsPhase = 0;
	}


	public virtual string GetData(int theKey) {

		string theData = null;

		switch (itsPhase) {
		case 0:
			// counting, setting table and getting knowledge A
			itsAccessCount = itsAccessCount + 1;
			SetupKnowledgeBase();
			SetupSessionTable();
			itsPhase = 1;
			// The goto chain lets the first call of a session already return a word.
			goto case 1;
		case 1:
			// getting knowledge A
			itsSessionCount = itsSessionCount + 1;
			if (itsSessionCount <= itsSessionLimit) {
				// itsSessionCount is 1-based while the table is 0-based.
				itsKnowledgeCurrent = itsSessionTable[itsSessionCount - 1];
				if (Application.isEditor) print("Knowledge " + itsKnowledgeCurrent.ToString() + " " + itsKnowledgeBase[itsKnowledgeCurrent].name);
				// Split() with no separators breaks on any whitespace, and adjacent whitespace
				// gives empty entries.
				itsKnowledgeTexts = itsKnowledgeBase[itsKnowledgeCurrent].text.Split();
				itsKnowledgeSize = itsKnowledgeTexts.Length;
				// Starts at -1 because case 2 increments before reading.
				itsKnowledgeIndex = -1;
				// Progress is saved as soon as a text is chosen, before its words are read.
				SaveSettings();
				itsPhase = 2;
				goto case 2;
			}
			break;
		case 2:
			// getting knowledge B
			itsKnowledgeIndex = itsKnowledgeIndex + 1;
			if (itsKnowledgeIndex < itsKnowledgeSize) theData = itsKnowledgeTexts[itsKnowledgeIndex];
			else {
				// "." marks the end of a text; the next call moves on to the next session entry.
				theData = ".";
				itsPhase = 1;
			}
			break;
		}

		return theData;
	}


	//=====  Private Methods  =====//

	private void SetupKnowledgeBase() {

		int thePointer;
		int i;

		// Level 10 or lower uses set A only; above 10 the pool is A followed by B, so B's texts
		// start at index itsKnowledgeBoundA.
		itsKnowledgeBound = ( SortieManager.itsLongLevel <= 10 ? itsKnowledgeBoundA : (itsKnowledgeBoundA + itsKnowledgeBoundB) );

		itsKnowledgeBase = new TextAsset[itsKnowledgeBound];
		thePointer = 0;

		for (i = 0; i < itsKnowledgeBoundA; i = i + 1) {
			itsKnowledgeBase[thePointer] = itsKnowledgeBaseA[i];
			thePointer = thePointer + 1;
		}

		if (10 < SortieManager.itsLongLevel) {
			for (i = 0; i < itsKnowledgeBoundB; i = i + 1) {
				itsKnowledgeBase[thePointer] = itsKnowledgeBaseB[i];
				thePointer = thePointer + 1;
			}
		}

		if (Application.isEditor) print("Knowledge Size=" + itsKnowledgeBound.ToString());
	}

	private void SetupSessionTable() {

		int theStart;
		int i;

		bool[] theFlag;

		// itsKnowledgeCurrent still holds the value loaded in Awake here; with no text ever shown,
		// the session is just text 0.
		if (itsKnowledgeCurrent < 0) {
			// first time

			itsSessionLimit = 1;
			itsSessionTable = new int[1];
			itsSessionTable[0] = 0;
			theStart = 0;

		} else {

			// Session length is the smallest of the access count, a random 8–11 (the integer Range
			// excludes 12) and 67% of the pool rounded. Example: count 3 and pool 20 give min(3,
			// 8..11, 13) = 3.
			itsSessionLimit = Mathf.Min(itsAccessCount, Mathf.Min(Random.Range(8, 12), Mathf.RoundToInt(itsKnowledgeBound * 0.67f)));
			itsSessionTable = new int[itsSessionLimit];
			theFlag = new bool[itsKnowledgeBound];

			// Text 0 is marked used, so outside the first session it is never picked.
			theFlag[0] = true;
			for (i = 1; i < itsKnowledgeBound; i = i + 1) theFlag[i] = false;


			// A positive itsTestIndex inside the pool fixes the first text.
			if (0 < itsTestIndex) {
				// test for counselor

				if (itsTestIndex < itsKnowledgeBound) theStart = itsTestIndex;
				else {
					// Range(2,5) yields 2–4, so with last index 18, pool 20 and step 3 the start
					// is 1.
					theStart = (itsKnowledgeCurrent + Random.Range(2, 5)) % itsKnowledgeBound;
					if (Application.isEditor) print("wrong value " + itsTestIndex.ToString() + " on itsTestIndex.");
				}

			} else theStart = (itsKnowledgeCurrent + Random.Range(2, 5)) % itsKnowledgeBound;
			// A used slot moves on to the next one, as the steps below do.
			if (theFlag[theStart]) theStart = (theStart + 1) % itsKnowledgeBound;

			itsSessionTable[0] = theStart;
			theFlag[theStart] = true;

			// make table

			if (1 < itsSessionLimit) {

				for (i = 1; i < itsSessionLimit; i = i + 1) {

					// Each later entry jumps 2–6 ahead with wraparound; a taken slot is replaced
					// by the first free one scanning forward.
					theStart = (theStart + Random.Range(2, 7)) % itsKnowledgeBound;
					if (theFlag[theStart]) {
						for (int j = 1; j < itsKnowledgeBound; j = j + 1)
							if (theFlag[(theStart + j) % itsKnowledgeBound] == false) {
								theStart = (theStart + j) % itsKnowledgeBound;
								break;
							}
					}

					itsSessionTable[i] = theStart;
					theFlag[theStart] = true;
				}
			}
		}
	}

	private void SaveSettings() {

		int[] knowledgeEntry;

		knowledgeEntry = new int[2];

		knowledgeEntry[0] = itsAccessCount;
		// Stored plus one so that 0 can mean no text shown.
		knowledgeEntry[1] = itsKnowledgeCurrent + 1;
		UserPrefsManager.SetIntTable("05A99", knowledgeEntry);
	}
}
