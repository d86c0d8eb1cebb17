using UnityEngine;

/// <summary>
/// The player's settings, kept with the entry: meddler mode ("MeddlerMode", 1 on, 0 off), which
/// shows the battle field's help lines, and the sound volume ("SoundVolume", in percent), which the
/// medium lets the player change with the up/down arrows.
/// </summary>
[System.Serializable]
public class PlayerSettingManager : MonoBehaviour {

	// Static because the battle field reads it after this scene is gone.
	public static bool isMeddlerMode = true;

	// Volume change per second with the arrow held.
	const float itsVolumeSpeed = 0.5f;

	private bool      isVolumeSetting;
	private Matrix4x4 itsGuiMatrix;

	//=====  Internal Methods  =====

	public virtual void Awake() {
		// A new entry starts in meddler mode, at the entrance hall's volume of 0.8.
		isMeddlerMode = 0 < UserPrefsManager.GetIntEntry("MeddlerMode", 1);
		AudioListener.volume = Mathf.Clamp01(UserPrefsManager.GetIntEntry("SoundVolume", 80) * 0.01f);
		isVolumeSetting = false;
	}

	public virtual void Start() {
		itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
	}

	public virtual void Update() {
		if (isVolumeSetting) {
			AudioListener.volume = Mathf.Clamp01(AudioListener.volume + Input.GetAxis("Thrust") * itsVolumeSpeed * Time.deltaTime);
		}
	}

	public virtual void OnGUI() {
		// The volume is shown on the console while it is being set.
		if (isVolumeSetting) {
			useGUILayout = false;
			GUI.depth = 5;
			GUI.matrix = itsGuiMatrix;
			GUI.Label(new Rect(610, 500, 180, 18), "音量 : " + Mathf.RoundToInt(AudioListener.volume * 100).ToString("D") + " %");
		}
	}

	//=====  Public Methods  =====

	public virtual void StartVolumeSetting() {
		isVolumeSetting = true;
	}

	public virtual void EndVolumeSetting() {
		isVolumeSetting = false;
		UserPrefsManager.SetIntEntry("SoundVolume", Mathf.RoundToInt(AudioListener.volume * 100));
		UserPrefsManager.SaveEntries();
	}

	public virtual void ToggleMeddlerMode() {
		isMeddlerMode = !isMeddlerMode;
		UserPrefsManager.SetIntEntry("MeddlerMode", isMeddlerMode ? 1 : 0);
		UserPrefsManager.SaveEntries();
	}
}
