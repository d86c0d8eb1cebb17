using UnityEngine;

using System;
using System.Collections;

/// <summary>
/// Escort that follows the first EnemyX99 instance found by name when the target is not close.
/// </summary>
[System.Serializable]
public class EnemyX98Controller : EnemyMainController
{
     private Transform itsX99;
     
	public override  void StartControll (){
        EnemyX98Controller aEnemyX98Controller1;
		aEnemyX98Controller1 = this;
		this.itsX99 = null;
		StartCoroutine_Auto(aEnemyX98Controller1.TrackX99());
	}
	
	private  System.Collections.IEnumerator TrackX99 (){
        GameObject aGameObject1;
		aGameObject1 = null;
		// Polls every 0.1 seconds until a clone named "EnemyX99Prefab(Clone)" exists; a renamed
		// prefab is never found.
		while (!this.itsX99)
		{
			yield return new WaitForSeconds(0.1f);
			aGameObject1 = GameObject.Find("EnemyX99Prefab(Clone)");
			if (aGameObject1)
			{
				this.itsX99 = aGameObject1.transform;
			}
		}
		while (this.itsX99)
		{
			yield return new WaitForSeconds(10);
		}
	}
	
	public override  void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance){
		Vector2 aVector23;
		aVector23 = new Vector2();
		float aFloat2;
		aFloat2 = new float();
		float aFloat3;
		aFloat3 = new float();
		if (!(theTargetDistance >= 25))
		{
			this.itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, 8);
		}
		else if (this.itsX99)
		{
			// Angle in degrees, signed by side: positive when the X99 is to the right.
			aVector23 = this.itsTransform.InverseTransformPoint(this.itsX99.position);
			aFloat2 = (Vector2.Angle(aVector23, Vector2.up)) * Mathf.Sign(aVector23.x);
			aFloat3 = aVector23.magnitude;
			// Speed 0 is passed because the X99 is followed, not intercepted.
			this.itsNavigator.MoveDirection(aFloat2, aFloat3, 0, 8);
		}
		else
		{
			this.itsNavigator.TurnRight();
		}
		// Fires within 30 whatever it is following.
		if (!(theTargetDistance >= 30))
		{
			this.itsGunner.FireDirection(theTargetAngle, theTargetDistance, theTargetSpeed);
		}
	}
	
	public override  int GetEnemyId (){
		return 98;
	}
}
