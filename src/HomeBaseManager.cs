/*
 * Runs the home-base console screen. A 200×600 console panel at the right edge slides in, the
 * fader plane fades in, and only then is the console active; GoToBattle and ExitToEntrance reverse
 * this before loading another scene. Start and the two exit coroutines drive the sequence by
 * setting itsConsoleSpeed and itsPhase. Update moves itsConsolePosition between 0 and 1, and OnGUI
 * draws the picture that matches the current phase. The exit coroutines act only while itsPhase is
 * 1, so a second call during a transition does nothing.
 */
using UnityEngine;
using System.Collections;

public class HomeBaseManager : MonoBehaviour {

	//===== Game Objects =====//

	public GameObject itsFaderPlane;


	//===== Game Objects =====//

	public GameObject itsA26Model;

	//===== GUI Components ====//

	public Texture2D itsConsolePicture;
	public Texture2D itsBlackPicture;

	public AudioClip itsOpenSoundClip;
	public float     itsOpenSoundVolume;

	public GUIStyle  itsEntrynameStyle;
	public GUIStyle  itsLoadingStyle;


	//===== Private Properties =====//

	private FaderPlaneController itsFaderController = null;

	// 0: closing, 1: running, 2: fading, 3: loading
	private int itsPhase = 0;

	private float itsConsolePosition;
	private float itsConsoleSpeed;

	private string itsEntryname;


	//===== GUI Properties =====//

	private Matrix4x4 itsGuiMatrix;


	//===== Internal Methods =====//

	public virtual void Awake() {

		Shader.WarmupAllShaders();

		// Phase 0 with zero speed keeps the console hidden until Start sets a positive speed.
		itsPhase = 0;
		itsConsolePosition = 0.0f;
		itsConsoleSpeed = 0.0f;
	}

	public virtual IEnumerator Start() {

		UserPrefsManager.GetIntEntry("Scene", 1);

		UserPrefsManager.SetIntEntry("Scene", 1);
		itsEntryname = UserPrefsManager.GetStringEntry("EntryName", "?");

		itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
		yield return new WaitForSeconds(0.1f);

		UserPrefsManager.SaveEntries();
		// At 2 units per second the position goes from 0 to 1 in about half a second; the loop
		// polls every 0.1 s until Update clamps it at 1.
		itsConsoleSpeed = 2.0f;
		while (itsConsolePosition < 1.0f) yield return new WaitForSeconds(0.1f);

		audio.PlayOneShot(itsOpenSoundClip, itsOpenSoundVolume);

		// main process

		itsFaderController = itsFaderPlane.GetComponent<FaderPlaneController>();
		// Fade-in counts as finished once the controller reports phase 2, while the exits wait for
		// phase 0 after FadeOut.
		itsFaderController.FadeIn();
		while (itsFaderController.GetPhase() != 2) yield return new WaitForSeconds(0.1f);

		// Phase 1 freezes the slide in Update, makes OnGUI draw the full console and is the only
		// phase from which the exits start.
		itsPhase = 1;
		yield break;
	}

	public virtual void Update() {
		if (itsPhase != 1) {
			// Position stays in [0,1]: positive speed slides the console in, negative slides it
			// out. At speed 2 and deltaTime 0.02, each frame adds 0.04.
			if (itsConsoleSpeed >= 0) itsConsolePosition = Mathf.Min(itsConsolePosition + itsConsoleSpeed * Time.deltaTime, 1.0f);
			else itsConsolePosition = Mathf.Max(itsConsolePosition + itsConsoleSpeed * Time.deltaTime, 0.0f);
		}
	}

	public virtual void OnGUI() {

		useGUILayout = false;
		// GUI.depth orders this script's GUI against other OnGUI scripts, and higher depths are
		// drawn further back.
		GUI.depth = 9;

		GUI.matrix = itsGuiMatrix;

		if (itsPhase == 1) {

			GUI.DrawTexture(new Rect(600, 0, 200, 600), itsConsolePicture);

			GUI.Label(new Rect(610, 574, 180, 18), itsEntryname, itsEntrynameStyle);

		} else if (itsPhase == 3) {

			GUI.DrawTexture(new Rect(600, 0, 200, 600), itsBlackPicture);
			GUI.Label(new Rect(5, 5, 100, 20), "> Loading Scene.", itsLoadingStyle);

		} else {

			GUI.BeginGroup(new Rect(600, 0, 200, 600), string.Empty);

			GUI.DrawTexture(new Rect(0, 0, 200, 600), itsBlackPicture);
			// Inside the clipped group the console picture starts at x = 200·(1 − position), so at
			// 0.25 it starts at 150 and only its left 50 pixels show.
			GUI.DrawTexture(new Rect(Mathf.FloorToInt(200-200*itsConsolePosition), 0, 200, 600), itsConsolePicture);

			GUI.EndGroup();
		}
	}


	//===== Public Methods =====//

	public virtual IEnumerator GoToBattle(bool isInChamber) {

		if (itsPhase == 1) {
			// Leaving phase 1 at once blocks re-entry and hands the position back to Update.
			itsPhase = 2;

			yield return new WaitForSeconds(0.1f);

			if (isInChamber) {
				// Waits for the model's GoWarp coroutine, run on the model's own controller, to
				// finish before fading.
				yield return itsA26Model.GetComponent<A26ModelController>().StartCoroutine(itsA26Model.GetComponent<A26ModelController>().GoWarp());
				yield return new WaitForSeconds(0.3f);
			}

			itsFaderController.FadeOut();
			while (itsFaderController.GetPhase() != 0) yield return new WaitForSeconds(0.1f);
			// Negative speed slides the console out, and the loop ends once Update clamps the
			// position to 0.
			itsConsoleSpeed = -2.0f;
			while (0 < itsConsolePosition) yield return new WaitForSeconds(0.1f);
			itsPhase = 3;
			// One frame lets OnGUI draw the loading label before the scene load.
			yield return null;

			GetComponent<SortieManager>().CountSortie();
			Application.LoadLevel("BattleField");
		}
	}

	public virtual IEnumerator ExitToEntrance(bool isInChamber) {

		if (itsPhase == 1) {
			itsPhase = 2;

			yield return new WaitForSeconds(0.1f);

			itsFaderController.FadeOut();
			while (itsFaderController.GetPhase() != 0) yield return new WaitForSeconds(0.1f);
			itsConsoleSpeed = -2.0f;
			while (0 < itsConsolePosition) yield return new WaitForSeconds(0.1f);
			itsPhase = 3;
			yield return null;

			Application.LoadLevel("EntranceHall");
		}
	}

	/// <summary>
	/// True only while the console is fully shown and no transition is running.
	/// </summary>
	public virtual bool RefConsoleActive() {
		return itsPhase == 1;
	}

	public virtual void ChangeGuiMatrix(Matrix4x4 theGuiMatrix) {
		itsGuiMatrix = theGuiMatrix;
	}
}
