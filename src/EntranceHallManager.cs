/*
 * Runs a title screen where the player picks one of nine save slots, renames or erases it, pages
 * through help texts, and then starts play or exits. The Start coroutine drives the scene's
 * lifetime: it fades in, loads slot names, waits for itsPhase to reach PATTER or beyond, fades
 * out, and then loads the next scene or quits. Update reads the slot keys and the start and exit
 * buttons, and paces the erase animation. OnGUI draws each phase and moves between STAND_BY,
 * CHANGE, CLEAR, HELP and DEL through its buttons. All three share state through itsPhase,
 * itsCurrentEntry and itsEntryName.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EntranceHallManager : MonoBehaviour
{
	/// <summary>
	/// Phases are compared numerically: Start waits while the value is below PATTER, and OnGUI
	/// shows the version text only for values 1 to 4. Reordering the values changes both checks.
	/// </summary>
	enum Phase
	{
		ZERO = 0,
		STAND_BY = 1,
		CHANGE = 2,
		CLEAR = 3,
		DEL = 4,
		HELP = 5,
		PATTER = 6,
		EOS = 7,
		EXIT = 8,
		NUTS = 9,
		WELL = 10
	}

	/// <summary>
	/// Start polls the fader against these values: the fade-in is done when the fader reports 2,
	/// and the fade-out when it reports 0.
	/// </summary>
	const int itsFaderPhaseZero = 0;
	const int itsFaderPhaseNormal = 2;

	public GameObject itsFaderPlane;
	public TextAsset[] itsHelpTexts;
	public AudioClip itsSelectSoundClip;
	public float itsSelectSoundVolume;
	public AudioClip itsDeleteSoundClip;
	public float itsDeleteSoundVolume;
	public AudioClip itsReadySoundClip;
	public float itsReadySoundVolume;
	public AudioClip itsOpeningSoundClip;
	public float itsOpeningSoundVolume;
	public GUIStyle itsDisplayStyle;
	public GUIStyle itsHiliteStyle;
	public GUIStyle itsDimStyle;
	public GUIStyle itsEditingStyle;
	public GUIStyle itsMessageStyle;
	public GUIStyle itsInformStyle;
	public GUIStyle itsLoadingStyle;
	public GUIStyle itsVersionStyle;
	public GUIStyle itsHelpStyle;
	public GUIStyle itsPageLtStyle;
	public GUIStyle itsPageRtStyle;
	public GUIStyle itsButtonStyle;
	public Texture2D itsBlankButtonPicture;
	public Texture2D itsEditFieldPicture;
	public Texture2D itsByePicture;
	public TextAsset itsVersionTextData;
	/// <summary>
	/// Static, so the names Select0 to Select9 are built once and shared by every instance. Index 0
	/// is built, but Update only polls 1 to 9.
	/// </summary>
	static string[] itsSelectButtonName;
	UserPrefsManager itsUserPrefsManager;
	/// <summary>
	/// Slot number from 1 to 9. itsEntryName is indexed directly by it, so index 0 of that array
	/// stays unused.
	/// </summary>
	int itsCurrentEntry;
	int itsPhase;
	int itsHelpPage;
	string itsHelpString;
	string itsPageLtString;
	string itsPageRtString;
	string[] itsEntryName;
	/// <summary>
	/// Time.time after which Update may run the next erase step in DEL.
	/// </summary>
	float itsWaitTime;
	string itsVersionText;
	Matrix4x4 itsGuiMatrix;
	public virtual void Awake ()
	{
		int ii;
		if (itsSelectButtonName == null)
		{
			itsSelectButtonName = new string[10];
			for (ii = 0; ii < 10; ii++) {
				itsSelectButtonName [ii] = "Select" + ii.ToString ("D");
			}
		}
		Shader.WarmupAllShaders ();
		itsUserPrefsManager = GetComponent<UserPrefsManager> ();
		itsCurrentEntry = 1;
		itsPhase = (int)Phase.ZERO;
		itsHelpPage = 0;
	}

	public virtual IEnumerator Start ()
	{
		FaderPlaneController aFaderPlaneController;
		int ii;
		itsVersionText = itsVersionTextData.text;
		itsGuiMatrix = ScreenManager.GetGuiMatrix (Vector2.zero, 1, 0);
		AudioListener.volume = 0.8f;
		// A stored Scene value above 0 is reset to 0 and saved, and the opening sound is skipped.
		// With no stored value, the default -1 takes the else branch and the sound plays.
		if (0 < UserPrefsManager.GetIntEntry ("Scene", -1)) {
			UserPrefsManager.SetIntEntry ("Scene", 0);
			UserPrefsManager.SaveEntries ();
		} else {
			StartCoroutine (PlayOpeningSound ());
		}
		
		yield return new WaitForSeconds(0.1f);
		
		aFaderPlaneController = (FaderPlaneController)(itsFaderPlane.GetComponent (typeof(FaderPlaneController)));
		aFaderPlaneController.FadeIn ();
		// Update and OnGUI do nothing in phase ZERO, so no input is handled until this polling
		// loop sees the fade-in finish.
		while (aFaderPlaneController.GetPhase() != itsFaderPhaseNormal) {
			yield return new WaitForSeconds(0.1f);
		}
		itsEntryName = new string[10];
		// Only slots 1 to 9 are read, and an empty stored name is shown as "nameless".
		for (ii = 1; ii < 10; ii++) {
			itsEntryName [ii] = itsUserPrefsManager.GetStringIndexed (ii, "EntryName");
			if (itsEntryName [ii].Length < 1)
				itsEntryName [ii] = "nameless";
		}
		itsCurrentEntry = itsUserPrefsManager.GetCurrentEntry ();
		// Resetting input makes any button held through the fade read as released for one frame,
		// so it does not act as a selection as soon as STAND_BY begins.
		Input.ResetInputAxes ();
		itsPhase = (int)Phase.STAND_BY;
		audio.PlayOneShot (itsReadySoundClip, itsReadySoundVolume);
		// Waits until Update sets PATTER (Fire) or EXIT (Break). CHANGE, CLEAR, HELP and DEL are
		// all lower values, so they keep this loop waiting.
		while (itsPhase < (int)Phase.PATTER) {
			yield return new WaitForSeconds(0.1f);
		}
		aFaderPlaneController.FadeOut ();
		while (aFaderPlaneController.GetPhase() != itsFaderPhaseZero) {
			yield return new WaitForSeconds(0.1f);
		}
		// Only PATTER or EXIT can reach this point, so the else branch handles exit.
		if (itsPhase == (int)Phase.PATTER) {
			itsPhase = (int)Phase.EOS;
			// If the current slot still shows "nameless" but the stored EntryName differs,
			// "nameless" is written to EntryName before the scene load.
			if (	(itsEntryName [itsCurrentEntry] == "nameless") &&
			    	(UserPrefsManager.GetStringEntry ("EntryName", string.Empty) != "nameless"))
			{
				UserPrefsManager.SetStringEntry ("EntryName", "nameless");
			}
			yield return new WaitForSeconds (0.1f);
			Application.LoadLevel ("HomeBase");
		} else {
			yield return new WaitForSeconds (0.2f);
			// Application.Quit has no effect in the web player or the editor, so those show the
			// WELL message. On other platforms the NUTS picture is drawn for 0.1 s before
			// quitting.
			if (Application.isWebPlayer || Application.isEditor) {
				itsPhase = (int)Phase.WELL;
			} else {
				itsPhase = (int)Phase.NUTS;
				yield return new WaitForSeconds (0.1f);
				Application.Quit ();
			}
		}
	}

	/// <summary>
	/// Runs as its own coroutine, so Start continues into its fade-in while this waits 0.2 s before
	/// playing the clip.
	/// </summary>
	IEnumerator PlayOpeningSound ()
	{
		yield return new WaitForSeconds(0.2f);
		audio.PlayOneShot (itsOpeningSoundClip, itsOpeningSoundVolume);
	}

	public virtual void Update ()
	{
		int jj;
		int idx;
		switch (itsPhase) {
		case (int)Phase.STAND_BY:
			// In any frame where Void goes down, the whole standby step is skipped, including the
			// slot keys, Break and Fire.
			if (!Input.GetButtonDown ("Void")) {
				idx = 10;
				// Scanning from 9 down to 1 lets the lowest pressed key win: with 3 and 7 pressed
				// in the same frame, idx ends at 3. With no key pressed, idx stays 10.
				for (jj = 9; jj > 0; jj--) {
					if (Input.GetButtonDown (itsSelectButtonName [jj]))
						idx = jj;
				}
				// Pressing the key of the slot already selected does nothing and plays no sound.
				if ((idx < 10) && (idx != itsCurrentEntry)) {
					audio.PlayOneShot (itsSelectSoundClip, itsSelectSoundVolume);
					itsCurrentEntry = idx;
					itsUserPrefsManager.SetCurrentEntry (itsCurrentEntry);
				}
				// Break is checked first, so pressing Break and Fire together exits rather than
				// starts play.
				if (Input.GetButtonDown ("Break"))
					itsPhase = (int)Phase.EXIT;
				else if (Input.GetButtonDown ("Fire"))
					itsPhase = (int)Phase.PATTER;
			}
			break;
		case (int)Phase.DEL:
			// Erases the name one character at a time. For "ab": once the 0.5 s wait set by CLEAR
			// passes, "ab" becomes "a", and 0.1 s later "" with the delete sound. After a further
			// 0.5 s the stored data is removed, the slot shows "nameless", and the phase returns
			// to STAND_BY.
			if (itsWaitTime < Time.time) {
				if (0 < itsEntryName [itsCurrentEntry].Length) {
					itsEntryName [itsCurrentEntry] = itsEntryName [itsCurrentEntry].Substring (0, itsEntryName [itsCurrentEntry].Length - 1);
					if (0 < itsEntryName [itsCurrentEntry].Length) {
						itsWaitTime = Time.time + 0.1f;
					} else {
						audio.PlayOneShot (itsDeleteSoundClip, itsDeleteSoundVolume);
						itsWaitTime = Time.time + 0.5f;
					}
				} else {
					DeleteCurrentEntry ();
					itsEntryName [itsCurrentEntry] = "nameless";
					itsPhase = (int)Phase.STAND_BY;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Deletes a fixed list of keys through the static UserPrefsManager calls and saves once at the
	/// end. This method does not read itsCurrentEntry, and a key is erased here only if it appears
	/// in this list.
	/// </summary>
	public virtual void DeleteCurrentEntry ()
	{
		UserPrefsManager.DeleteEntry ("EntryName");
		UserPrefsManager.DeleteEntry ("Scene");
		UserPrefsManager.DeleteEntry ("SoundVolume");
		UserPrefsManager.DeleteEntry ("MeddlerMode");
		UserPrefsManager.DeleteEntry ("00A00");
		UserPrefsManager.DeleteEntry ("00A01");
		UserPrefsManager.DeleteEntry ("00C00");
		UserPrefsManager.DeleteEntry ("01A00");
		UserPrefsManager.DeleteEntry ("01A01");
		UserPrefsManager.DeleteEntry ("01B00");
		UserPrefsManager.DeleteEntry ("01C00");
		UserPrefsManager.DeleteEntry ("02A00");
		UserPrefsManager.DeleteEntry ("03A00");
		UserPrefsManager.DeleteEntry ("04A01");
		UserPrefsManager.DeleteEntry ("04A02");
		UserPrefsManager.DeleteEntry ("04A03");
		UserPrefsManager.DeleteEntry ("04A07");
		UserPrefsManager.DeleteEntry ("04A09");
		UserPrefsManager.DeleteEntry ("04A10");
		UserPrefsManager.DeleteEntry ("04A12");
		UserPrefsManager.DeleteEntry ("04A14");
		UserPrefsManager.DeleteEntry ("04A15");
		UserPrefsManager.DeleteEntry ("04A16");
		UserPrefsManager.DeleteEntry ("04A17");
		UserPrefsManager.DeleteEntry ("04A19");
		UserPrefsManager.DeleteEntry ("04A21");
		UserPrefsManager.DeleteEntry ("04A22");
		UserPrefsManager.DeleteEntry ("04A26");
		UserPrefsManager.DeleteEntry ("04A29");
		UserPrefsManager.DeleteEntry ("04A30");
		UserPrefsManager.DeleteEntry ("04A31");
		UserPrefsManager.DeleteEntry ("04A32");
		UserPrefsManager.DeleteEntry ("04A33");
		UserPrefsManager.DeleteEntry ("04A35");
		UserPrefsManager.DeleteEntry ("04A38");
		UserPrefsManager.DeleteEntry ("04A40");
		UserPrefsManager.DeleteEntry ("04A41");
		UserPrefsManager.DeleteEntry ("04A43");
		UserPrefsManager.DeleteEntry ("04A46");
		UserPrefsManager.DeleteEntry ("04A47");
		UserPrefsManager.DeleteEntry ("04A48");
		UserPrefsManager.DeleteEntry ("04A52");
		UserPrefsManager.DeleteEntry ("04A53");
		UserPrefsManager.DeleteEntry ("04A54");
		UserPrefsManager.DeleteEntry ("04A55");
		UserPrefsManager.DeleteEntry ("04A58");
		UserPrefsManager.DeleteEntry ("04A59");
		UserPrefsManager.DeleteEntry ("04A60");
		UserPrefsManager.DeleteEntry ("04A61");
		UserPrefsManager.DeleteEntry ("04A63");
		UserPrefsManager.DeleteEntry ("04A65");
		UserPrefsManager.DeleteEntry ("04A66");
		UserPrefsManager.DeleteEntry ("04A67");
		UserPrefsManager.DeleteEntry ("04A70");
		UserPrefsManager.DeleteEntry ("04A72");
		UserPrefsManager.DeleteEntry ("04A73");
		UserPrefsManager.DeleteEntry ("04A74");
		UserPrefsManager.DeleteEntry ("04A77");
		UserPrefsManager.DeleteEntry ("04A80");
		UserPrefsManager.DeleteEntry ("04A81");
		UserPrefsManager.DeleteEntry ("04A84");
		UserPrefsManager.DeleteEntry ("04A85");
		UserPrefsManager.DeleteEntry ("04A86");
		UserPrefsManager.DeleteEntry ("04A87");
		UserPrefsManager.DeleteEntry ("04A88");
		UserPrefsManager.DeleteEntry ("04A89");
		UserPrefsManager.DeleteEntry ("04A93");
		UserPrefsManager.DeleteEntry ("04A94");
		UserPrefsManager.DeleteEntry ("04A95");
		UserPrefsManager.DeleteEntry ("04A98");
		UserPrefsManager.DeleteEntry ("04A99");
		UserPrefsManager.DeleteEntry ("05A01");
		UserPrefsManager.DeleteEntry ("05A02");
		UserPrefsManager.DeleteEntry ("05A03");
		UserPrefsManager.DeleteEntry ("05A04");
		UserPrefsManager.DeleteEntry ("05A05");
		UserPrefsManager.DeleteEntry ("05A06");
		UserPrefsManager.DeleteEntry ("05A07");
		UserPrefsManager.DeleteEntry ("05A08");
		UserPrefsManager.DeleteEntry ("05A99");
		UserPrefsManager.DeleteEntry ("06A00");
		UserPrefsManager.DeleteEntry ("06A01");
		UserPrefsManager.DeleteEntry ("06A02");
		UserPrefsManager.DeleteEntry ("99B00");
		UserPrefsManager.DeleteEntry ("99B01");
		UserPrefsManager.SaveEntries ();
	}

	public virtual void OnGUI ()
	{
		int ii;
		// Every draw uses itsGuiMatrix, set in Start or replaced by ChangeGuiMatrix, so the fixed
		// rectangles below are in that matrix's coordinate space.
		GUI.matrix = itsGuiMatrix;
		if (0 < itsPhase && itsPhase < (int)Phase.HELP) {
			GUI.Label (new Rect(500, 160, 160, 20), itsVersionText, itsVersionStyle);
		}
		switch (itsPhase) {
		case (int)Phase.STAND_BY:
			// Row y is ii*30+160, so slot 1 sits at 190 and slot 9 at 430, above the buttons at
			// 470.
			for (ii = 1; ii < 10; ii++) {
				if (ii == itsCurrentEntry) {
					GUI.Label (new Rect(180,ii*30+160,20,30), ">", itsHiliteStyle);
					GUI.Label (new Rect(200,ii*30+160,40,30), ii.ToString("D"), itsHiliteStyle);
					GUI.Label (new Rect(240,ii*30+160,480,30), itsEntryName[ii], itsHiliteStyle);
				} else {
					GUI.Label (new Rect(200,ii*30+160,40,30), ii.ToString("D"), itsDisplayStyle);
					GUI.Label (new Rect(240,ii*30+160,480,30), itsEntryName[ii], itsDisplayStyle);
				}
			}
			if (GUI.Button (new Rect (240,470,100,30), "名前変更", itsButtonStyle)) {
				itsPhase = (int)Phase.CHANGE;
			}
			if (GUI.Button (new Rect (350,470,100,30), "名前消去", itsButtonStyle)) {
				itsPhase = (int)Phase.CLEAR;
			}
			// The help button also loads the current help page, so the text is ready before HELP
			// is first drawn.
			if (GUI.Button (new Rect (500,470,100,30), "説明", itsButtonStyle)) {
				itsPhase = (int)Phase.HELP;
				GetHelpString ();
			}
			GUI.Label (new Rect(250,520,500,20), "１〜９のキーでプレイヤーを選びます。", itsMessageStyle);
			GUI.Label (new Rect(250,540,500,20), "空白キーでゲーム開始します。", itsMessageStyle);
			GUI.Label (new Rect(250,560,500,20), "[esc]キーで終了します。", itsMessageStyle);
			break;
		case (int)Phase.CHANGE:
			for (ii = 1; ii < 10; ii++) {
				if (ii == itsCurrentEntry) {
					GUI.Label (new Rect(180,ii*30+160,20,30), "?", itsHiliteStyle);
					GUI.Label (new Rect(200,ii*30+160,40,30), ii.ToString("D"), itsHiliteStyle);
					GUI.DrawTexture (new Rect(230,ii*30+160,500,30), itsEditFieldPicture);
					// The field caps input at 20 characters and writes each edit straight into
					// itsEntryName. The name therefore changes in memory before the finish button
					// is pressed.
					itsEntryName[ii] = GUI.TextField (new Rect(240,ii*30+160,480,30), itsEntryName[ii], 20, itsEditingStyle);
				} else {
					GUI.Label (new Rect(200,ii*30+160,40,30), ii.ToString("D"), itsDimStyle);
					GUI.Label (new Rect(240,ii*30+160,480,30), itsEntryName[ii], itsDimStyle);
				}
			}
			if (GUI.Button (new Rect (240,470,100,30), "変更終了", itsButtonStyle)) {
				// An empty name becomes "nameless" before it is stored as EntryName and saved.
				if (itsEntryName[itsCurrentEntry].Length < 1) itsEntryName[itsCurrentEntry] = "nameless";
				UserPrefsManager.SetStringEntry ("EntryName", itsEntryName[itsCurrentEntry]);
				UserPrefsManager.SaveEntries ();
				itsPhase = (int)Phase.STAND_BY;
			}
			GUI.Label (new Rect(250,520,500,20), "名前を入力して下さい。（20文字まで）", itsMessageStyle);
			break;
		case (int)Phase.CLEAR:
			for (ii = 1; ii < 10; ii++) {
				if (ii == itsCurrentEntry) {
					GUI.Label (new Rect(180,ii*30+160,20,30), ">", itsHiliteStyle);
					GUI.Label (new Rect(200,ii*30+160,40,30), ii.ToString("D"), itsHiliteStyle);
					GUI.Label (new Rect(240,ii*30+160,480,30), itsEntryName[ii], itsHiliteStyle);
				} else {
					GUI.Label (new Rect(200,ii*30+160,40,30), ii.ToString("D"), itsDimStyle);
					GUI.Label (new Rect(240,ii*30+160,480,30), itsEntryName[ii], itsDimStyle);
				}
			}
			GUI.Label (new Rect(250,520,500,20), "この名前と全てのデータを消去します。", itsMessageStyle);
			GUI.Label (new Rect(250,540,500,20), "消えたデータを取り戻す事はできません。", itsMessageStyle);
			GUI.Label (new Rect(250,560,500,20), "本当に消去しますか？", itsMessageStyle);
			if (GUI.Button (new Rect (650,510,100,30), "消去しません", itsButtonStyle)) {
				itsPhase = (int)Phase.STAND_BY;
			}
			// Entering DEL sets a 0.5 s delay before Update erases the first character.
			if (GUI.Button (new Rect (650,550,100,30), "消去します", itsButtonStyle)) {
				itsPhase = (int)Phase.DEL;
				itsWaitTime = Time.time + 0.5f;
			}
			break;
		case (int)Phase.HELP:
			GUI.Label (new Rect(50,170,700,375), itsHelpString, itsHelpStyle);
			GUI.Label (new Rect(61,550,78,32), itsPageLtString, itsPageLtStyle);
			GUI.Label (new Rect(61,550,78,32), itsPageRtString, itsPageRtStyle);
			// The first and previous buttons appear only past page 0, and the next and last
			// buttons only before the final page. Blank pictures take their places so the row
			// keeps its layout.
			if (0 < itsHelpPage) {
				if (GUI.Button (new Rect (172,550,96,32), "先頭", itsButtonStyle)) {
					itsHelpPage = 0;
					GetHelpString ();
				}
				if (GUI.Button (new Rect (292,550,96,32), "前", itsButtonStyle)) {
					itsHelpPage--;
					GetHelpString ();
				}
			} else {
				GUI.DrawTexture (new Rect (172,550,96,32), itsBlankButtonPicture);
				GUI.DrawTexture (new Rect (292,550,96,32), itsBlankButtonPicture);
			}
			if (itsHelpPage < itsHelpTexts.Length - 1) {
				if (GUI.Button (new Rect (412,550,96,32), "次", itsButtonStyle)) {
					itsHelpPage++;
					GetHelpString ();
				}
				if (GUI.Button (new Rect (532,550,96,32), "最後", itsButtonStyle)) {
					itsHelpPage = itsHelpTexts.Length - 1;
					GetHelpString ();
				}
			} else {
				GUI.DrawTexture (new Rect (412,550,96,32), itsBlankButtonPicture);
				GUI.DrawTexture (new Rect (532,550,96,32), itsBlankButtonPicture);
			}
			if (GUI.Button (new Rect (652,550,96,32), "戻る", itsButtonStyle)) {
				itsPhase = (int)Phase.STAND_BY;
			}
			break;
		case (int)Phase.EOS:
			GUI.Label (new Rect(5,5,100,20), "> Loading Scene.", itsLoadingStyle);
			break;
		case (int)Phase.DEL:
			for (ii = 1; ii < 10; ii++) {
				if (ii == itsCurrentEntry) {
					GUI.Label (new Rect(180,ii*30+160,20,30), ">", itsHiliteStyle);
					GUI.Label (new Rect(200,ii*30+160,40,30), ii.ToString("D"), itsHiliteStyle);
					GUI.Label (new Rect(240,ii*30+160,480,30), itsEntryName[ii], itsHiliteStyle);
				} else {
					GUI.Label (new Rect(200,ii*30+160,40,30), ii.ToString("D"), itsDimStyle);
					GUI.Label (new Rect(240,ii*30+160,480,30), itsEntryName[ii], itsDimStyle);
				}
			}
			break;
		case (int)Phase.NUTS:
			GUI.DrawTexture (new Rect(300,250,200,100), itsByePicture);
			break;
		case (int)Phase.WELL:
			GUI.Label (new Rect(0,0,800,600), "終了しました。ウインドウを閉じて下さい。", itsInformStyle);
			break;
		}
	}

	void GetHelpString ()
	{
		// Loads the text for itsHelpPage and builds the page counter; for example, page index 2 of
		// 5 texts gives "3 / 5". The left label is set to "page :" the first time and kept after
		// that.
		itsHelpString = itsHelpTexts [itsHelpPage].text;
		if (string.IsNullOrEmpty (itsPageLtString))
			itsPageLtString = "page :";
		itsPageRtString = (itsHelpPage + 1).ToString ("D") + " / " + itsHelpTexts.Length.ToString ("D");
	}

	/// <summary>
	/// Replaces the matrix that OnGUI applies, overriding the one computed in Start.
	/// </summary>
	public virtual void ChangeGuiMatrix (Matrix4x4 theGuiMatrix)
	{
		itsGuiMatrix = theGuiMatrix;
	}
}
