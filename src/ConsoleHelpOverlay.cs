/*
 * While the Help button is held and Void is not, draws a help picture over an 800x600 rect. It
 * uses a GUI matrix taken from ScreenManager at Start, which ChangeGuiMatrix can later replace.
 */
using UnityEngine;

[System.Serializable]
public class ConsoleHelpOverlay : MonoBehaviour {
	public Texture2D itsHelpPicture;

	private Matrix4x4 itsGuiMatrix;

	public virtual void Start() {
		itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero,1,0);
	}

	public virtual void OnGUI() {
		GUI.depth = 0;
		GUI.matrix = itsGuiMatrix;
		if(Input.GetButton("Help") && !Input.GetButton("Void")) {
			GUI.DrawTexture(new Rect(0,0,800,600),itsHelpPicture);
		}
	}

	public virtual void ChangeGuiMatrix(Matrix4x4 theGuiMatrix) {
		itsGuiMatrix = theGuiMatrix;
	}

	public virtual void Main() {
	}
}
