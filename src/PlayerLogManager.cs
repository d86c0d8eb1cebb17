using UnityEngine;

/// <summary>
/// The talk log of the home base player. A talk begins when the player walks into a person; the log
/// then pulls the person's lines one by one with DialogManager.GetLine until the empty line ends it.
/// The first character of a line says what it is: 0 narration, 1 the player's answer, 2 the
/// person's speech, 3 a choice that waits for a number key (passed to the next GetLine), 4 a status
/// line that is polled again ("4 " shows nothing).
/// </summary>
[System.Serializable]
public class PlayerLogManager : MonoBehaviour
{
	const int itsLogLength = 6;

	public float itsLineInterval = 0.5f;
	public float itsShowTime = 3;
	public GUIStyle itsLogStyle;
	public GUIStyle itsPromptStyle;
	private DialogManager itsDialog;
	private string[] itsLog;
	private string itsPrompt;
	private string itsStatus;
	private bool isWaitingKey;
	private int itsKey;
	private float itsNextLineTime;
	private float itsHideTime;
	private Matrix4x4 itsGuiMatrix;

	public virtual void Awake()
	{
		itsLog = new string[itsLogLength];
		itsPrompt = string.Empty;
		itsStatus = string.Empty;
		itsKey = -1;
	}

	public virtual void Start()
	{
		itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
	}

	public virtual void SetDialog(DialogManager theDialog)
	{
		itsDialog = theDialog;
		itsLog = new string[itsLogLength];
		itsPrompt = string.Empty;
		itsStatus = string.Empty;
		isWaitingKey = false;
		itsKey = -1;
		itsNextLineTime = Time.time;
	}

	public virtual bool RefLogBusy()
	{
		return itsDialog != null;
	}

	/// <summary>
	/// A number key answers the choice on show; at other times it is ignored.
	/// </summary>
	public virtual void SelectKey(int theKey)
	{
		if (isWaitingKey) {
			isWaitingKey = false;
			itsKey = theKey;
			itsPrompt = string.Empty;
			itsNextLineTime = Time.time;
		}
	}

	public virtual void Update()
	{
		string myLine;

		if (itsDialog == null || isWaitingKey || Time.time < itsNextLineTime) return;
		myLine = itsDialog.GetLine(itsKey);
		itsKey = -1;
		itsNextLineTime = Time.time + itsLineInterval;
		if (myLine.Length < 1) {
			// The last lines stay on show a while after the talk ends.
			itsDialog = null;
			itsStatus = string.Empty;
			itsHideTime = Time.time + itsShowTime;
			return;
		}
		switch (myLine[0]) {
		case '1':
			AddLine("> " + myLine.Substring(1));
			break;
		case '3':
			itsPrompt = myLine.Substring(1);
			isWaitingKey = true;
			break;
		case '4':
			// Status lines are polled every frame until the person moves on.
			itsStatus = myLine.Substring(1).Trim();
			itsNextLineTime = Time.time;
			break;
		default:
			AddLine(myLine.Substring(1));
			break;
		}
	}

	private void AddLine(string theText)
	{
		for (int i = 0; i < itsLogLength - 1; i++) itsLog[i] = itsLog[i + 1];
		itsLog[itsLogLength - 1] = theText;
	}

	public virtual void OnGUI()
	{
		if (itsDialog == null && itsHideTime <= Time.time) return;
		useGUILayout = false;
		GUI.depth = 5;
		GUI.matrix = itsGuiMatrix;
		for (int i = 0; i < itsLogLength; i++) {
			if (itsLog[i] != null) GUI.Label(new Rect(20, 440 + i * 20, 560, 20), itsLog[i], itsLogStyle);
		}
		if (0 < itsStatus.Length) GUI.Label(new Rect(20, 420, 560, 20), itsStatus, itsPromptStyle);
		if (0 < itsPrompt.Length) GUI.Label(new Rect(20, 560, 560, 20), itsPrompt, itsPromptStyle);
	}
}
