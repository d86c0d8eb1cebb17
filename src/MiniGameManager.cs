using UnityEngine;

/// <summary>
/// The girl's mini-game: the numbers 1 to 9 lie mixed on a 3 x 3 board, and are clicked in order as
/// fast as possible. Kept with the entry: "99B00" the best time in 1/100 s (0 for none), "99B01"
/// the games finished.
/// </summary>
[System.Serializable]
public class MiniGameManager : MonoBehaviour {

	private int[]  itsBoard = new int[9];
	// The number to click next; 0 while the game is closed.
	private int    itsNext;
	private float  itsStartTime;
	private string itsResult;

	//=====  Internal Methods  =====

	public virtual void OnGUI() {
		int i;

		if (0 < itsNext) {
			useGUILayout = false;
			GUI.matrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
			GUI.BeginGroup(new Rect(50, 40, 500, 370), string.Empty);
			GUI.Label(new Rect(0, 0, 500, 20), itsResult);
			for (i = 0; i < 9; i++) {
				// A number already clicked leaves its place empty; a wrong one does nothing.
				if (itsNext <= itsBoard[i] && GUI.Button(new Rect(100 + i % 3 * 100, 40 + i / 3 * 100, 90, 90), itsBoard[i].ToString("D")) && itsBoard[i] == itsNext) CountNumber();
			}
			GUI.EndGroup();
		}
	}

	private void CountNumber() {
		int myTime;

		// The clock starts at 1 and stops at 9.
		if (itsNext == 1) itsStartTime = Time.time;
		itsNext++;
		if (9 < itsNext) {
			myTime = Mathf.RoundToInt((Time.time - itsStartTime) * 100);
			if (UserPrefsManager.GetIntEntry("99B00", 0) < 1 || myTime < UserPrefsManager.GetIntEntry("99B00", 0)) UserPrefsManager.SetIntEntry("99B00", myTime);
			UserPrefsManager.SetIntEntry("99B01", UserPrefsManager.GetIntEntry("99B01", 0) + 1);
			UserPrefsManager.SaveEntries();
			NewBoard();
			itsResult = "今回 " + GetTimeString(myTime) + " 秒。 " + GetRecordString();
		}
	}

	private void NewBoard() {
		int i;
		int k;
		int myNumber;

		for (i = 0; i < 9; i++) itsBoard[i] = i + 1;
		for (i = 8; 0 < i; i--) {
			k = Random.Range(0, i + 1);
			myNumber = itsBoard[i];
			itsBoard[i] = itsBoard[k];
			itsBoard[k] = myNumber;
		}
		itsNext = 1;
	}

	private string GetTimeString(int theTime) {
		return (theTime / 100).ToString("D") + "." + (theTime % 100).ToString("D2");
	}

	private string GetRecordString() {
		if (UserPrefsManager.GetIntEntry("99B00", 0) < 1) return "まだ記録は有りません。";
		return "最高記録 " + GetTimeString(UserPrefsManager.GetIntEntry("99B00", 0)) + " 秒。（" + UserPrefsManager.GetIntEntry("99B01", 0).ToString("D") + " 回クリア）";
	}

	//=====  Public Methods  =====

	public virtual void OpenGame() {
		NewBoard();
		itsResult = GetRecordString();
	}

	public virtual void CloseGame() {
		itsNext = 0;
	}

	/// <summary>
	/// The help pages from step 1; "" after the last.
	/// </summary>
	public virtual string GetHelpString(int theStep) {
		switch (theStep) {
		case 1:
			return "１から９までの数字のボタンを、順番にクリックするゲームです。";
		case 2:
			return "１をクリックしてから９をクリックするまでの時間を計ります。";
		case 3:
			return GetRecordString();
		}
		return string.Empty;
	}
}
