/*
 * Keeps a saved mail log and shows it one mail per page in a dialog. The log is a 1000-int table
 * under "02A00". Slots 0–9 take the inspector's initial mail ids, and slots from 10 hold received
 * ids in arrival order. itsMailLimit is the first unused slot, found as the first zero. SendMail
 * appends an id, saves and raises the flag that TestMail reports. OpenDialog shows the newest
 * mail, and each button in OnGUI moves itsDialogPage and reloads the text through SetMailText.
 */
using UnityEngine;

public class MailManager : MonoBehaviour {

	public TextAsset[] itsMailTexts = new TextAsset[250];
	public   int[]     itsInitialMails = new int[10];
	public   int       itsMailStart;

	public GameObject  itsDummyModel;

	public GUIStyle    itsMailStyle;
	public GUIStyle    itsPageStyle;
	public GUIStyle    itsPageButtonStyle;
	public Texture2D   itsTopButtonPicture;
	public Texture2D   itsPrevjButtonPicture;
	public Texture2D   itsPrevButtonPicture;
	public Texture2D   itsNextButtonPicture;
	public Texture2D   itsNextjButtonPicture;
	public Texture2D   itsLastButtonPicture;
	public Texture2D   itsBlankButtonPicture;


	private  int[]     itsMailLog;
	private  int       itsMailLimit;
	private  bool      itsMailFlag;

	private int        itsDialogPage;
	private string     itsDialogText;

	private Matrix4x4   itsGuiMatrix;


	//=====  Internal Methods  =====

	public virtual void Awake() {

		int i;

		itsMailLog = UserPrefsManager.GetIntTable("02A00");
		if (itsMailLog != null) {
			itsMailLimit = 1000;
			// Reads up to index 999, so a stored table needs 1000 entries. A zero ends the log,
			// and a full log leaves the limit at 1000.
			for (i = 10; i < 1000; i = i + 1) {
				if (itsMailLog[i] == 0) {
					itsMailLimit = i;
					break;
				}
			}
			itsMailFlag = false;
		} else {

			itsMailLog = new int[1000];
			for (i = 0; i < 1000; i = i + 1) {
				itsMailLog[i] = 0;
			}

			// A new log starts with mails 200 and 26 and the new-mail flag set.
			itsMailLog[10] = 200;
			itsMailLog[11] = 26;
			itsMailLimit = 12;
			UserPrefsManager.SetIntTable("02A00", itsMailLog);
			itsMailFlag = true;
		}

		// Initial ids overwrite slots 0–9 after loading and are saved with the next SendMail.
		for (i = 0; i < 10; i = i + 1) {
			itsMailLog[i] = itsInitialMails[i];
		}

		// -1 means the dialog is closed and OnGUI draws nothing.
		itsDialogPage = -1;
	}

	public virtual void Start() {
		itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
	}

	public virtual void OnGUI() {
		if (0 <= itsDialogPage) {

			useGUILayout = false;
			GUI.matrix = itsGuiMatrix;

			GUI.BeginGroup (new Rect (50, 40, 500, 370), string.Empty);

			GUI.Label(new Rect(0, 0, 500, 335), itsDialogText, itsMailStyle);
			// Page numbers count from itsMailStart: start 10, limit 15 and page 12 show "3 / 5".
			GUI.Label(new Rect(0, 345, 80, 20), (itsDialogPage+1-itsMailStart).ToString("D") + " / " + (itsMailLimit-itsMailStart).ToString("D"), itsPageStyle);
			// Back buttons appear only past the first page, and blank pictures keep their places
			// otherwise.
			if (itsMailStart < itsDialogPage) {
				if (GUI.Button(new Rect(129, 339, 32, 32), itsTopButtonPicture, itsPageButtonStyle)) {
					itsDialogPage = itsMailStart;
					SetMailText();
				}
				if (GUI.Button(new Rect(169, 339, 32, 32), itsPrevjButtonPicture, itsPageButtonStyle)) {
					// Jumps ten back, but never before itsMailStart.
					itsDialogPage = Mathf.Max(itsDialogPage-10, itsMailStart);
					SetMailText();
				}
				if (GUI.Button(new Rect(209, 339, 32, 32), itsPrevButtonPicture, itsPageButtonStyle)) {
					itsDialogPage = itsDialogPage-1;
					SetMailText();
				}
			} else {
				GUI.DrawTexture(new Rect(129, 339, 32, 32), itsBlankButtonPicture);
				GUI.DrawTexture(new Rect(169, 339, 32, 32), itsBlankButtonPicture);
				GUI.DrawTexture(new Rect(209, 339, 32, 32), itsBlankButtonPicture);
			}

			if (itsDialogPage < itsMailLimit-1) {
				if (GUI.Button(new Rect(259, 339, 32, 32), itsNextButtonPicture, itsPageButtonStyle)) {
					itsDialogPage = itsDialogPage+1;
					SetMailText();
				}
				if (GUI.Button(new Rect(299, 339, 32, 32), itsNextjButtonPicture, itsPageButtonStyle)) {
					// Jumps ten ahead, but never past the newest mail.
					itsDialogPage = Mathf.Min(itsDialogPage+10, itsMailLimit-1);
					SetMailText();
				}
				if (GUI.Button(new Rect(339, 339, 32, 32), itsLastButtonPicture, itsPageButtonStyle)) {
					itsDialogPage = itsMailLimit-1;
					SetMailText();
				}
			} else {
				GUI.DrawTexture(new Rect(259, 339, 32, 32), itsBlankButtonPicture);
				GUI.DrawTexture(new Rect(299, 339, 32, 32), itsBlankButtonPicture);
				GUI.DrawTexture(new Rect(339, 339, 32, 32), itsBlankButtonPicture);
			}

			GUI.EndGroup();
		}
	}

	public virtual void SendMail(int theMailId) {
		// Ids of 0 or below are rejected, and once the log holds 1000 slots new mail is dropped
		// without saving.
		if (0 < theMailId) {
			if (itsMailLimit < 1000) {
				itsMailLog[itsMailLimit] = theMailId;
				itsMailLimit = itsMailLimit + 1;
				UserPrefsManager.SetIntTable("02A00", itsMailLog);
				itsMailFlag = true;
			}
		} else {
			if (Application.isEditor) print("Broken mail.");
		}
	}

	public virtual bool TestMail(bool theResetFlag) {
		if (itsMailFlag) {
			// With theResetFlag false, a caller can check the flag without clearing it.
			if (theResetFlag) itsMailFlag = false;
			return true;
		} else return false;
	}

	public virtual void ResetGame() {

		int i;
		int k;

		// Compacts slots from 10 in place, dropping ids 200–210 and keeping the order of the rest;
		// for example 26, 200, 40 becomes 26, 40.
		k = 10;
		for (i = 10; i < itsMailLimit; i = i + 1) {
			if (itsMailLog[i] < 200 || 210 < itsMailLog[i]) {
				if (k < i) itsMailLog[k] = itsMailLog[i];
				k = k + 1;
			}
		}
		itsMailLimit = k;

		// Zeroes the freed tail so the next Awake finds the end, then SendMail appends 201 and
		// saves.
		if (itsMailLimit < 1000) {
			for (i = itsMailLimit; i < 1000; i = i + 1) {
				itsMailLog[i] = 0;
			}
			SendMail(201);
		}
	}

	//=====  Public Methods  =====

	public virtual void OpenDialog() {
		// Opens on the newest mail, the last used slot.
		itsDialogPage = itsMailLimit - 1;
		SetMailText();
	}

	public virtual void CloseDialog() {
		itsDialogPage = -1;
		itsDialogText = string.Empty;
	}

	private void SetMailText() {
		TextAsset theMailText;

		// The mail id indexes itsMailTexts, and an empty asset slot shows an error text carrying
		// the id.
		theMailText = itsMailTexts[itsMailLog[itsDialogPage]];
		if (theMailText) itsDialogText = theMailText.text;
		else itsDialogText = "Mail data was broken. (" + itsMailLog[itsDialogPage].ToString("D") + ")";
	}

	public virtual void ChangeGuiMatrix(Matrix4x4 theGuiMatrix) {
		itsGuiMatrix = theGuiMatrix;
	}
}
