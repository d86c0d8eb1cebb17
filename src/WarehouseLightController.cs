/*
 * Every 0.2 s it tests the target's position and switches the light only when the result changes.
 * Because isInArea starts true, a light that starts disabled stays off until the target leaves and
 * returns.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WarehouseLightController : MonoBehaviour
{
	public Transform itsTarget;
	private Light itsLight;
	private bool isInArea;
	
	public WarehouseLightController() {}
	
	#region 主処理
	IEnumerator Start()
	{
		itsLight = light;
		
		isInArea = true;
		while(true)
		{
			yield return new WaitForSeconds(0.2f);
			
			if (AreaTest())
			{
				if (!isInArea)
				{
					isInArea = true;
					itsLight.enabled = true;
				}
			}
			else
			{
				if (isInArea)
				{
					isInArea = false;
					itsLight.enabled = false;
				}
			}
		}
	}
	
	/// <summary>
	/// 画面内判定
	/// </summary>
	/// <returns>
	/// 判定結果
	/// </returns>
	private bool AreaTest()
	{
		bool isTargetInArea;
		Vector3 thePosition;
		float theZ;

		isTargetInArea = false;
		thePosition = itsTarget.position;
		theZ = thePosition.z;
		// Inside means -15 < z < -8 with x < 0, or -8 <= z < 9 with x < -2; for example, (-1,0,0)
		// is outside.
		if (theZ < -8.0f)
		{
			if (-15.0f < theZ)
			{
				if (thePosition.x < 0.0f) isTargetInArea = true;
			}
		}
		else
		{
			if (theZ < 9.0f)
			{
				if (thePosition.x < -2.0f) isTargetInArea = true;
			}
		}
		
		return isTargetInArea;
	}
	#endregion // 主処理
}
