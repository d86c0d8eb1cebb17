using UnityEngine;

/// <summary>
/// Campaign progress and the choice of battle area. The figures are static so both the home base
/// and the battle field read them; they are kept in the entry's keys 00A00 (long and short level)
/// and 00A01 (battles, last result, area). 00C00 carries a sortie across scenes: "2" on the way out,
/// then "3" for a safe return or "4" for a loss, which the next home base counts and marks "1".
/// </summary>
[System.Serializable]
public class SortieManager : MonoBehaviour
{
	/// <summary>
	/// A colony is destroyed when the wreck of its core craft comes home.
	/// </summary>
	const int itsColonyCoreId = 12;

	public static int itsLongLevel;
	public static int itsShortLevel;
	public static int itsTotalBattleCount;
	public static int itsLastBattleResult;
	public static int itsRecentBattleArea;

	public EnemyFieldDefinition[] itsFields;
	public GUIStyle itsAreaStyle;
	private HomeBaseManager itsHomeBaseManager;
	private Matrix4x4 itsGuiMatrix;

	public virtual void Awake()
	{
		int[] myLevels;
		int[] myFigures;
		string myStatus;

		itsHomeBaseManager = GetComponent<HomeBaseManager>();
		myLevels = UserPrefsManager.GetIntTable("00A00");
		myFigures = UserPrefsManager.GetIntTable("00A01");
		itsLongLevel = (myLevels != null) ? myLevels[0] : 0;
		itsShortLevel = (myLevels != null) ? myLevels[1] : 0;
		itsTotalBattleCount = (myFigures != null) ? myFigures[0] : 0;
		itsLastBattleResult = (myFigures != null) ? myFigures[1] : 0;
		itsRecentBattleArea = (myFigures != null) ? myFigures[2] : 0;

		myStatus = UserPrefsManager.GetStringEntry("00C00", "0");
		if (myStatus == "3" || myStatus == "4") {
			CountResult(myStatus == "3");
			UserPrefsManager.SetStringEntry("00C00", "1");
			SaveFigures();
		}
	}

	public virtual void Start()
	{
		itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
	}

	/// <summary>
	/// The training ground (area 0) stays out of the statistics.
	/// </summary>
	private void CountResult(bool isReturned)
	{
		int[] myWrecks;

		if (itsRecentBattleArea == 0) return;
		if (isReturned) {
			itsLastBattleResult = Mathf.Max(itsLastBattleResult, 0) + 1;
			myWrecks = UserPrefsManager.GetIntTable("01C00");
			if (myWrecks != null) {
				foreach (int aWreckId in myWrecks) {
					if (aWreckId == itsColonyCoreId) {
						itsLongLevel += 10;
						itsShortLevel += 10;
					}
				}
			}
		} else {
			itsLastBattleResult = Mathf.Min(itsLastBattleResult, 0) - 1;
		}
	}

	private void SaveFigures()
	{
		UserPrefsManager.SetIntTable("00A00", new int[] { itsLongLevel, itsShortLevel });
		UserPrefsManager.SetIntTable("00A01", new int[] { itsTotalBattleCount, itsLastBattleResult, itsRecentBattleArea });
		UserPrefsManager.SaveEntries();
	}

	public virtual void SelectEnemyArea(int theArea)
	{
		itsRecentBattleArea = theArea;
		SaveFigures();
	}

	public virtual void CountSortie()
	{
		if (itsRecentBattleArea != 0) itsTotalBattleCount++;
		UserPrefsManager.SetStringEntry("00C00", "2");
		SaveFigures();
	}

	/// <summary>
	/// Starts the campaign over after it is cleared: the short level and the mail log go back to
	/// their start, while the long level, the statistics and the equipment are kept.
	/// </summary>
	public virtual void ResetGame()
	{
		itsShortLevel = 0;
		SaveFigures();
		GetComponent<MailManager>().ResetGame();
	}

	public virtual void OnGUI()
	{
		if (itsHomeBaseManager.RefConsoleActive()) {
			useGUILayout = false;
			GUI.depth = 9;
			GUI.matrix = itsGuiMatrix;
			GUI.Label(new Rect(610, 540, 180, 18), "Area " + itsRecentBattleArea.ToString("D") + " : " + itsFields[itsRecentBattleArea].GetFieldName(), itsAreaStyle);
		}
	}
}
