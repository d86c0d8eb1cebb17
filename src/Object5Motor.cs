/*
 * Spins the object around world up at itsTurnSpeed degrees per second, independent of frame rate.
 */
using UnityEngine;

[System.Serializable]
public class Object5Motor : MonoBehaviour
{
	public float itsTurnSpeed;
	private Transform itsTransform;
	private Vector3 itsRotateSpeed;
	
	#region 主処理
	void Awake() {
		itsTransform = transform;
		// Read only in Awake, so later changes to itsTurnSpeed have no effect.
		itsRotateSpeed = Vector3.up * itsTurnSpeed;
	}
	
	void Update() 
	{
		itsTransform.Rotate(itsRotateSpeed * Time.deltaTime, Space.World);
	}
	#endregion // 主処理
}
