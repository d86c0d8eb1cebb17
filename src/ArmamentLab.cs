using UnityEngine;
using System.Collections;

/// <summary>
/// The equipment page of the terminal, and the place where the wrecks brought home are worked into
/// the armaments. The page sets which unlocked armament sits in ship slots 1 to 12: "01B00" holds
/// 12 indexes into the unlock list "01A00", where 0 is an empty slot (index 0 is the fixed slot 0).
/// </summary>
[System.Serializable]
public class ArmamentLab : MonoBehaviour {

	public GameObject  itsArmamentStore;
	public GameObject  itsDummyModel;

	public GUIStyle    itsLabStyle;
	public GUIStyle    itsButtonStyle;
	public GUIStyle    itsPageStyle;
	public GUIStyle    itsPageButtonStyle;
	public Texture2D   itsPrevButtonPicture;
	public Texture2D   itsNextButtonPicture;
	public Texture2D   itsBlankButtonPicture;


	// Rows of the armament list on one page.
	const int itsPageRows = 12;

	private ArmamentStoreManager  itsArmamentStoreManager;
	private DummyModelController  itsDummyModelController;

	private int[]      itsSlotTable;
	private int        itsSlot;
	private string[]   itsItemNames;
	private int[]      itsItemLevels;
	private int        itsPageCount;

	private int        itsListPage;

	private Matrix4x4  itsGuiMatrix;


	//=====  Internal Methods  =====

	public virtual void Awake() {
		// The store lives as long as the lab, so the catalogue and the helper can use it too.
		itsArmamentStoreManager = ((GameObject)Instantiate(itsArmamentStore)).GetComponent<ArmamentStoreManager>();

		// A page of -1 means the dialog is closed, and OnGUI draws nothing.
		itsListPage = -1;
	}

	public virtual IEnumerator Start() {
		itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);

		// The store loads the unlock list in its own Start.
		yield return null;

		ProcessWrecks();
	}

	public virtual void OnGUI() {
		int i;
		int k;

		if (0 <= itsListPage) {

			useGUILayout = false;
			GUI.matrix = itsGuiMatrix;

			GUI.BeginGroup (new Rect (50, 40, 500, 370), string.Empty);

			GUI.Label(new Rect(0, 0, 500, 20), "装備の設定 : slot を選んでから、そこに付ける装備を選んで下さい。", itsLabStyle);

			// Slot 0 always holds unlock item 0 and cannot be changed.
			GUI.Label(new Rect(12, 24, 70, 20), "slot 0", itsLabStyle);
			GUI.Label(new Rect(86, 24, 150, 20), GetItemText(0), itsLabStyle);
			for (i = 1; i < 13; i = i + 1) {
				if (i == itsSlot) GUI.Label(new Rect(0, 24+i*22, 12, 20), ">", itsLabStyle);
				if (GUI.Button(new Rect(12, 24+i*22, 70, 20), "slot " + i.ToString("D"), itsButtonStyle)) {
					itsSlot = i;
					ShowArmament();
				}
				GUI.Label(new Rect(86, 24+i*22, 150, 20), (0 < itsSlotTable[i-1]) ? GetItemText(itsSlotTable[i-1]) : "-", itsLabStyle);
			}

			if (itsItemNames.Length < 2) {
				GUI.Label(new Rect(250, 24, 250, 60), "まだ追加の装備が有りません。\n敵機の残骸を持ち帰ると増えます。", itsLabStyle);
			}
			for (i = 0; i < itsPageRows; i = i + 1) {
				// The list starts at unlock item 1, since item 0 is slot 0's.
				k = 1 + itsListPage*itsPageRows + i;
				if (k < itsItemNames.Length) {
					if (GUI.Button(new Rect(250, 24+i*22, 150, 20), itsItemNames[k], itsButtonStyle)) FitArmament(k);
					if (0 <= itsItemLevels[k]) GUI.Label(new Rect(404, 24+i*22, 90, 20), "Lv " + itsItemLevels[k].ToString("D"), itsLabStyle);
				}
			}
			if (GUI.Button(new Rect(250, 24+itsPageRows*22, 150, 20), "empty", itsButtonStyle)) FitArmament(0);

			GUI.Label(new Rect(0, 345, 80, 20), (itsListPage+1).ToString("D") + " / " + itsPageCount.ToString("D"), itsPageStyle);
			if (0 < itsListPage) {
				if (GUI.Button(new Rect(209, 339, 32, 32), itsPrevButtonPicture, itsPageButtonStyle)) {
					itsListPage = itsListPage-1;
				}
			} else {
				GUI.DrawTexture(new Rect(209, 339, 32, 32), itsBlankButtonPicture);
			}
			if (itsListPage < itsPageCount-1) {
				if (GUI.Button(new Rect(259, 339, 32, 32), itsNextButtonPicture, itsPageButtonStyle)) {
					itsListPage = itsListPage+1;
				}
			} else {
				GUI.DrawTexture(new Rect(259, 339, 32, 32), itsBlankButtonPicture);
			}

			GUI.EndGroup();
		}
	}

	/// <summary>
	/// Works the wrecks of the last sortie ("01C00", enemy ids, 0 for none) into the armaments of the
	/// same id and into the catalogue, then clears them, so each wreck counts once.
	/// </summary>
	private void ProcessWrecks() {
		int[] myWrecks;
		int[] myCounts;
		int i;

		myWrecks = UserPrefsManager.GetIntTable("01C00");
		if (myWrecks == null) return;

		myCounts = new int[100];
		foreach (int aWreckId in myWrecks) {
			if (0 < aWreckId && aWreckId < 100) myCounts[aWreckId] = myCounts[aWreckId] + 1;
		}

		for (i = 1; i < 100; i = i + 1) {
			if (0 < myCounts[i]) {
				CountArmament(i, myCounts[i]);
				GetComponent<EnemyCatalogueManager>().AddEnemy(i);
				// A level rises only toward the level earned before the call, so a second call
				// with no wrecks lets the wrecks just counted raise it.
				CountArmament(i, 0);
			}
		}
		// Every other armament held climbs one step toward a level it earned earlier.
		for (i = 0; i < itsArmamentStoreManager.GetSize(); i = i + 1) {
			if (myCounts[itsArmamentStoreManager.GetId(i)] == 0) CountArmament(itsArmamentStoreManager.GetId(i), 0);
		}

		UserPrefsManager.DeleteEntry("01C00");
		UserPrefsManager.SaveEntries();
	}

	private void CountArmament(int theArmamentId, int theWreckCount) {
		int mySize = itsArmamentStoreManager.GetSize();

		itsArmamentStoreManager.CountWrecks(theArmamentId, theWreckCount);
		// A newly earned armament joins the unlock list, and its mail (mail id = armament id)
		// tells the player.
		if (mySize < itsArmamentStoreManager.GetSize()) GetComponent<MailManager>().SendMail(theArmamentId);
	}

	/// <summary>
	/// Fits unlock item theIndex (0 empties the slot) into the chosen slot. An armament sits in one
	/// slot only, so it leaves any other slot.
	/// </summary>
	private void FitArmament(int theIndex) {
		int i;

		for (i = 0; i < 12; i = i + 1) {
			if (itsSlotTable[i] == theIndex) itsSlotTable[i] = 0;
		}
		itsSlotTable[itsSlot-1] = theIndex;
		UserPrefsManager.SetIntTable("01B00", itsSlotTable);

		ShowArmament();
	}

	private void ShowArmament() {
		// An empty slot (index 0) shows the dummy bare.
		if (itsDummyModelController) {
			itsDummyModelController.SetArmament((0 < itsSlotTable[itsSlot-1]) ? itsArmamentStoreManager.GetItem(itsSlotTable[itsSlot-1]) : null);
		}
	}

	private string GetItemText(int theIndex) {
		// As on the battle field's list, the level shows only for armaments with more than one
		// (-1 here).
		if (itsItemLevels[theIndex] < 0) return itsItemNames[theIndex];
		return itsItemNames[theIndex] + "_" + itsItemLevels[theIndex].ToString("D");
	}

	//=====  Public Methods  =====

	public virtual void OpenDialog() {
		int[] myTable;
		GameObject myArmament;
		ArmamentAction myAction;
		int i;

		itsItemNames = new string[itsArmamentStoreManager.GetSize()];
		itsItemLevels = new int[itsItemNames.Length];
		for (i = 0; i < itsItemNames.Length; i = i + 1) {
			myArmament = itsArmamentStoreManager.GetItem(i);
			itsItemNames[i] = "?";
			itsItemLevels[i] = -1;
			if (myArmament) {
				myAction = myArmament.GetComponent<ArmamentAction>();
				itsItemNames[i] = myAction.GetDisplayName();
				if (i == 0 || 1 < myAction.GetMaxLevel()) itsItemLevels[i] = myAction.GetPlayerLevel();
			}
		}
		itsPageCount = Mathf.Max(1, (itsItemNames.Length - 1 + itsPageRows - 1) / itsPageRows);

		// ArmamentManager reads entry i-1 for slot i; an index past the list is an empty slot.
		itsSlotTable = new int[12];
		myTable = UserPrefsManager.GetIntTable("01B00");
		if (myTable != null) {
			for (i = 0; i < 12 && i < myTable.Length; i = i + 1) {
				if (0 < myTable[i] && myTable[i] < itsItemNames.Length) itsSlotTable[i] = myTable[i];
			}
		}

		itsSlot = 1;
		itsListPage = 0;

		if (itsDummyModel) {
			itsDummyModelController = ((GameObject)Instantiate(itsDummyModel)).GetComponent<DummyModelController>();
			ShowArmament();
		}
	}

	public virtual void CloseDialog() {
		itsListPage = -1;
		UserPrefsManager.SaveEntries();

		// The dummy takes its armament down before it goes.
		if (itsDummyModelController) {
			itsDummyModelController.StartCoroutine(itsDummyModelController.CloseModel());
			itsDummyModelController = null;
		}
	}

	/// <summary>
	/// The wrecks recorded for all armaments.
	/// </summary>
	public virtual int RefTotalWreckCount() {
		return itsArmamentStoreManager.TestWrecks();
	}

	public virtual ArmamentStoreManager RefArmamentStoreManager() {
		return itsArmamentStoreManager;
	}
}
