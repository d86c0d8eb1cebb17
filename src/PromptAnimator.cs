/*
 * Loops a 2x2 sprite sheet on UnitPlaneUtil through the quadrants (0,0), (0.5,0), (0,0.5),
 * (0.5,0.5), then back through (0,0.5) and (0.5,0). Each cycle lasts 0.5 s, holding the first
 * frame 0.1 s and the fourth 0.2 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PromptAnimator : MonoBehaviour
{
	#region 主処理
	IEnumerator Start()
	{
		UnitPlaneUtil theUnitPlane;
		
		theUnitPlane = (UnitPlaneUtil)GetComponent(typeof(UnitPlaneUtil));
		
		while (true) 
		{
			theUnitPlane.SetUV(new Rect(0.0f, 0.0f, 0.5f, 0.5f), 0);
			yield return new WaitForSeconds(0.1f);

			theUnitPlane.SetUV(new Rect(0.5f, 0.0f, 0.5f, 0.5f), 0);
			yield return new WaitForSeconds(0.05f);

			theUnitPlane.SetUV(new Rect(0.0f, 0.5f, 0.5f, 0.5f), 0);
			yield return new WaitForSeconds(0.05f);

			theUnitPlane.SetUV(new Rect(0.5f, 0.5f, 0.5f, 0.5f), 0);
			yield return new WaitForSeconds(0.2f);

			theUnitPlane.SetUV(new Rect(0.0f, 0.5f, 0.5f, 0.5f), 0);
			yield return new WaitForSeconds(0.05f);

			theUnitPlane.SetUV(new Rect(0.5f, 0.0f, 0.5f, 0.5f), 0);
			yield return new WaitForSeconds(0.05f);
		}
	}
	#endregion // 主処理
}
