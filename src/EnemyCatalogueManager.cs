/*
 * Keeps a saved list of up to 100 enemy ids in the order they were added and shows it as a paged
 * dialog. Awake loads the table through UserPrefsManager, saving a zeroed one when none exists.
 * SetCatalogueText, called on opening and by the page buttons, builds the text from the id's text
 * asset and armament and replaces the shown model. CloseDialog hides the dialog and destroys the
 * model. OnGUI draws only while the page index is zero or more.
 */
using UnityEngine;

public class EnemyCatalogueManager : MonoBehaviour {

	public GameObject itsArmamentStore;

	/// <summary>
	/// Indexed by enemy id, not by catalogue position.
	/// </summary>
	public TextAsset[] itsCatalogueTexts	= new TextAsset[100];
	public GameObject[] itsCatalogueModels	= new GameObject[100];

	public GUIStyle itsCatalogueStyle;

	public GUIStyle itsPageStyle;

	public GUIStyle itsPageButtonStyle;
	public Texture2D itsTopButtonPicture;
	public Texture2D itsPrevjButtonPicture;
	public Texture2D itsPrevButtonPicture;
	public Texture2D itsNextButtonPicture;
	public Texture2D itsNextjButtonPicture;
	public Texture2D itsLastButtonPicture;
	public Texture2D itsBlankButtonPicture;

	ArmamentStoreManager itsArmamentStoreManager;

	/// <summary>
	/// A zero entry ends the list; filled entries come first.
	/// </summary>
	int[]		itsEnemyCatalogue;
	int			itsCatalogCount;
	/// <summary>
	/// -1 means the dialog is closed.
	/// </summary>
	int			itsCataloguePage;
	string		itsCatalogueText;
	GameObject	itsCatalogueModel;

	Matrix4x4	itsGuiMatrix;

	public virtual void Awake(){
		int i;
		itsEnemyCatalogue = UserPrefsManager.GetIntTable("03A00");
		if (itsEnemyCatalogue != null) {
			itsCatalogCount = 100;
			for (i=0; i<100; i++) {
				if (itsEnemyCatalogue[i] == 0){
					// The count is the index of the first zero, e.g. 3, 7, 0 gives 2; a table with
					// no zero keeps 100.
					itsCatalogCount = i;
					break;
				}
			}
		} else {
			itsEnemyCatalogue = new int[100];
			for (i=0; i<100; i++) itsEnemyCatalogue[i] = 0;
			itsCatalogCount = 0;

			UserPrefsManager.SetIntTable("03A00", itsEnemyCatalogue);
		}

		itsCataloguePage	= -1;
	}
	public virtual void Start(){
		itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
	}
	public virtual void OnGUI(){
		if (0 <= itsCataloguePage) {
			useGUILayout = false;

			GUI.matrix = itsGuiMatrix;

			GUI.BeginGroup(new Rect(50,40,500,370),"");

			GUI.Label(new Rect(0,0,500,330), itsCatalogueText,itsCatalogueStyle);

			// Shows a one-based page number, e.g. index 0 of 5 reads 1 / 5.
			GUI.Label(new Rect(0,345,80,20),(itsCataloguePage+1).ToString("D")+" / "+itsCatalogCount.ToString("D"),itsPageStyle);

			// Back buttons appear only after the first page; otherwise blanks hold their places.
			if (0 < itsCataloguePage) {
				if (GUI.Button(new Rect(129,339,32,32),itsTopButtonPicture,itsPageButtonStyle)){
					itsCataloguePage = 0;
					SetCatalogueText();
				}
				if (GUI.Button(new Rect(169,339,32,32),itsPrevjButtonPicture,itsPageButtonStyle)){
					// Jumps back ten pages, stopping at 0, e.g. 7 goes to 0.
					itsCataloguePage = Mathf.Max(itsCataloguePage - 10,0);
					SetCatalogueText();
				}
				if (GUI.Button(new Rect(209,339,32,32),itsPrevButtonPicture,itsPageButtonStyle)){
					itsCataloguePage = itsCataloguePage - 1;
					SetCatalogueText();
				}
			} else {
				GUI.DrawTexture(new Rect(129,339,32,32),itsBlankButtonPicture);
				GUI.DrawTexture(new Rect(169,339,32,32),itsBlankButtonPicture);
				GUI.DrawTexture(new Rect(209,339,32,32),itsBlankButtonPicture);
			}
			// With a count of 0 this is false, so the empty-catalogue page shows blanks only.
			if (itsCataloguePage < itsCatalogCount - 1) {
				if (GUI.Button(new Rect(259,339,32,32),itsNextButtonPicture,itsPageButtonStyle)){
					itsCataloguePage = itsCataloguePage + 1;
					SetCatalogueText();
				}
				if (GUI.Button(new Rect(299,339,32,32),itsNextjButtonPicture,itsPageButtonStyle)){
					itsCataloguePage = Mathf.Min(itsCataloguePage + 10,itsCatalogCount-1);
					SetCatalogueText();
				}
				if (GUI.Button(new Rect(339,339,32,32),itsLastButtonPicture,itsPageButtonStyle)){
					itsCataloguePage = itsCatalogCount - 1;
					SetCatalogueText();
				}
			} else {
				GUI.DrawTexture(new Rect(259,339,32,32),itsBlankButtonPicture);
				GUI.DrawTexture(new Rect(299,339,32,32),itsBlankButtonPicture);
				GUI.DrawTexture(new Rect(339,339,32,32),itsBlankButtonPicture);
			}

			GUI.EndGroup();
		}
	}

	public virtual void AddEnemy(int theEnemyId){
		int i;

		for (i=0; i<100; i++) {
		    // A match among filled slots returns without change; the first empty slot takes the id
		    // and the table is saved. With all 100 slots filled by other ids, the id is dropped.
		    if (0 < itsEnemyCatalogue[i]){
		    	if (itsEnemyCatalogue[i] == theEnemyId){

		    		return;
		    	}
		    } else {
				itsEnemyCatalogue[i] 	= theEnemyId;
				itsCatalogCount			= i+1;

				UserPrefsManager.SetIntTable("03A00", itsEnemyCatalogue);

		    	break;
		    }
		}
	}

	public virtual void OpenDialog(){
		// Fetched on the first opening from the ArmamentLab on the same object.
		if (!itsArmamentStoreManager) itsArmamentStoreManager = GetComponent<ArmamentLab>().RefArmamentStoreManager();
		itsCataloguePage = 0;
		if (0 < itsCatalogCount){
			SetCatalogueText();
		} else {
			itsCatalogueText  = "まだ情報が有りません。\n\n敵機が残した残骸を持ち帰ると、その敵機に関する情報が\nここに表示されます。";
			itsCatalogueModel = null;
		}
	}

	public virtual void CloseDialog(){
		itsCataloguePage = -1;
		itsCatalogueText = string.Empty;
		if (itsCatalogueModel) Destroy(itsCatalogueModel);
	}

	void SetCatalogueText(){
		int theEnemyId;

		TextAsset theCatalogueText;
		GameObject theArmament;
		ArmamentAction theArmamentAction;
		GameObject theCatalogueModel;
		int theWreckCount;

		// The page picks a slot, and that slot's id then indexes the text and model arrays.
		theEnemyId = itsEnemyCatalogue[itsCataloguePage];

		theCatalogueText= itsCatalogueTexts[theEnemyId];

		if (theCatalogueText) {
			theArmament			= itsArmamentStoreManager.GetItemByEntry(theEnemyId);
			if (theArmament) {
				theArmamentAction = theArmament.GetComponent<ArmamentAction>();

				theWreckCount	= theArmamentAction.GetWreckCount();
				// The salvage line is added only when at least one wreck is counted.
				if (0 < theWreckCount){
					itsCatalogueText = theCatalogueText.text
									 + "\n\n装備："+theArmamentAction.GetDisplayName()
									 + "\n\n残骸回収："+theWreckCount.ToString("D");
				} else {
					itsCatalogueText = theCatalogueText.text
									 + "\n\n装備："+theArmamentAction.GetDisplayName();
				}
			} else {
				itsCatalogueText = theCatalogueText.text+"\n\n装備：無し";
			}
		} else {
			itsCatalogueText = "No information. ID="+itsEnemyCatalogue[itsCataloguePage].ToString("D2");
		}

		// The previous model is destroyed before the new one is made, so at most one exists.
		if (itsCatalogueModel) Destroy(itsCatalogueModel);
		theCatalogueModel	= itsCatalogueModels[itsEnemyCatalogue[itsCataloguePage]];
		if (theCatalogueModel) {
			itsCatalogueModel	= (GameObject)GameObject.Instantiate(theCatalogueModel);
		} else {
			itsCatalogueModel	= null;
		}
	}

	public virtual void ChangeGuiMatrix(Matrix4x4 theGuiMatrix){
		itsGuiMatrix = theGuiMatrix;
	}
}
