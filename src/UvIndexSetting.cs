/*
 * When SetIndex is called, it turns itsIndex into a tile rectangle on a 16-column atlas and stores
 * it on UnitPlaneUtil; it does nothing if that component is absent.
 */
using UnityEngine;

[System.Serializable]
public class UvIndexSetting : MonoBehaviour
{
	public int itsIndex;
	
	public UvIndexSetting() {}
	
	public void SetIndex()
	{
		UnitPlaneUtil theUnitPlane;
		float theU;
		float theV;
		
		theUnitPlane = (UnitPlaneUtil)GetComponent(typeof(UnitPlaneUtil));
		if (theUnitPlane)
		{
			// Rows step by 2/16, one tile row every other row, with a half-texel inset and 15/256
			// size. For example, index 18 gives U = V = 0.125 + 0.00195.
			theU = Mathf.Repeat(itsIndex, 16) * 1.0f/16.0f + 0.5f/256.0f;
			theV = Mathf.FloorToInt(itsIndex / 16) * 1.0f/16.0f * 2.0f + 0.5f/256.0f;
			theUnitPlane.itsUvRect = new Rect(theU, theV, 15.0f/256.0f, 15.0f/256.0f);
		}
	}
}
