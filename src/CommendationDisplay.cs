/*
 * Shows a commendation picture and caption on the home-base console once the player meets three
 * thresholds. Start waits, polls until the console is active, then decides once whether to
 * commend. OnGUI draws only while the console is active and that decision was yes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CommendationDisplay : MonoBehaviour {
	public int			itsCriterionW;
	public int			itsCriterionL;
	public Texture2D	itsDisplayPicture;
	public GUIStyle		itsTextStyle;
	
	private HomeBaseManager	itsHomeBaseManager;
	private bool			isCommended;
	private Matrix4x4		itsGuiMatrix;	
	
	public void Awake() {
		itsHomeBaseManager = GetComponent<HomeBaseManager>();		
		isCommended = false;
	}
	
	public IEnumerator Start() {
		itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);

		yield return new WaitForSeconds(1.2f);

		while (!itsHomeBaseManager.RefConsoleActive()) yield return new WaitForSeconds(0.1f);
		
		// Each threshold is inclusive: with itsCriterionL at 10, a long level of exactly 10
		// passes. The check runs once per Start, so progress made later is not picked up.
		if (itsCriterionL <= SortieManager.itsLongLevel
		&& itsCriterionW <= GetComponent<ArmamentLab>().RefTotalWreckCount()
		&& GetComponent<WeaklingHelper>().RefWeaklingCount() == 0) isCommended = true;
	}
	
	public void OnGUI() {
		if (itsHomeBaseManager.RefConsoleActive() && isCommended) {
			useGUILayout = false;
			GUI.matrix = itsGuiMatrix;
			GUI.BeginGroup(new Rect(640-30, 110, 180, 110), string.Empty);
			GUI.DrawTexture(new Rect(40, 0, 100, 68), itsDisplayPicture);
			GUI.Label(new Rect(16, 80, 160, 30), "功績によりエキスパートと\n認定されました。", itsTextStyle);
			GUI.EndGroup();
		}
	}
	
	public void ChangeGuiMatrix(Matrix4x4 theGuiMatrix) {
		itsGuiMatrix = theGuiMatrix;		
	}
}
