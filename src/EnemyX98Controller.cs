/*
 * Follows another object found by name. TrackX99 polls every 0.1 seconds until the object exists,
 * then only waits while it remains; MainControll steers toward it whenever the target is at least
 * 25 units away. Once that object is destroyed the coroutine ends without searching again, and the
 * body turns right instead.
 */
using UnityEngine;

using System;
using System.Collections;

[System.Serializable]
public class EnemyX98Controller : EnemyMainController
{
     private Transform itsX99;
     
	public override  void StartControll (){
		this.itsX99 = null;
		StartCoroutine_Auto(this.TrackX99());
	}
	
	private  System.Collections.IEnumerator TrackX99 (){
        GameObject aX99Object;
		while (!this.itsX99)
		{
			yield return new WaitForSeconds(0.1f);
			aX99Object = GameObject.Find("EnemyX99Prefab(Clone)");
			if (aX99Object)
			{
				this.itsX99 = aX99Object.transform;
			}
		}
		while (this.itsX99)
		{
			yield return new WaitForSeconds(10);
		}
	}
	
	public override  void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance){
		Vector2 aX99Position;
		float aX99Angle;
		float aX99Distance;
		if (!(theTargetDistance >= 25))
		{
			this.itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)EnemyNavigatorMode.FLYBY);
		}
		else if (this.itsX99)
		{
			aX99Position = this.itsTransform.InverseTransformPoint(this.itsX99.position);
			// This is the angle of the local position from straight up, signed by x, so local (3,
			// 3) gives 45 and (-3, 3) gives -45.
			aX99Angle = (Vector2.Angle(aX99Position, Vector2.up)) * Mathf.Sign(aX99Position.x);
			aX99Distance = aX99Position.magnitude;
			this.itsNavigator.MoveDirection(aX99Angle, aX99Distance, 0, (int)EnemyNavigatorMode.FLYBY);
		}
		else
		{
			this.itsNavigator.TurnRight();
		}
		// Firing is checked apart from movement, so between 25 and 30 units it fires while still
		// steering toward the tracked object.
		if (!(theTargetDistance >= 30))
		{
			this.itsGunner.FireDirection(theTargetAngle, theTargetDistance, theTargetSpeed);
		}
	}
	
	public override  int GetEnemyId (){
		return 98;
	}
}
