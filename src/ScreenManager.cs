using UnityEngine;

/// <summary>
/// Places the GUI: every OnGUI draws in an 800x600 layout, and this builds the matrix that moves its
/// origin to anchor x (800,600), zoomed by scale and turned by angle.
/// </summary>
[System.Serializable]
public class ScreenManager : MonoBehaviour
{
	const float itsLayoutWidth = 800;
	const float itsLayoutHeight = 600;

	public static Matrix4x4 GetGuiMatrix (Vector2 theAnchor, float theScale, float theAngle)
	{
		Vector3 myOrigin = new Vector3 (theAnchor.x * itsLayoutWidth, theAnchor.y * itsLayoutHeight, 0);
		return Matrix4x4.TRS (myOrigin, Quaternion.Euler (0, 0, theAngle), new Vector3 (theScale, theScale, 1));
	}
}
