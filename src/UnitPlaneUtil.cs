using UnityEngine;

/// <summary>
/// A unit quad whose texture coordinates show one rect of an atlas: sprite frames, effects and the
/// halves of sliding doors. itsUvRect is the rect set in the inspector, or by UvIndexSetting.
/// </summary>
[System.Serializable]
public class UnitPlaneUtil : MonoBehaviour
{
	public Rect itsUvRect = new Rect(0, 0, 1, 1);
	private MeshFilter itsMeshFilter;

	public virtual void Awake()
	{
		itsMeshFilter = (MeshFilter)GetComponent(typeof(MeshFilter));
		// An index set in the inspector turns into itsUvRect before anyone reads it.
		SendMessage("SetIndex", SendMessageOptions.DontRequireReceiver);
		SetUV(itsUvRect, 0);
	}

	/// <summary>
	/// Maps quad theIndex (its four corners, in mesh order) onto theUv.
	/// </summary>
	public virtual void SetUV(Rect theUv, int theIndex)
	{
		if (!itsMeshFilter) return;
		Mesh myMesh = itsMeshFilter.mesh;
		Vector2[] myUv = myMesh.uv;
		if (myUv.Length < theIndex * 4 + 4) System.Array.Resize(ref myUv, theIndex * 4 + 4);
		myUv[theIndex * 4] = new Vector2(theUv.xMin, theUv.yMin);
		myUv[theIndex * 4 + 1] = new Vector2(theUv.xMax, theUv.yMin);
		myUv[theIndex * 4 + 2] = new Vector2(theUv.xMin, theUv.yMax);
		myUv[theIndex * 4 + 3] = new Vector2(theUv.xMax, theUv.yMax);
		myMesh.uv = myUv;
	}
}
