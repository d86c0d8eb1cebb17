/*
 * Controls an enemy that carries four club children and destroys itself through LifeManager as
 * soon as any club is gone. Within 200 units of the target it closes in; otherwise it circles left
 * while the camera is within 320 units and idles beyond that.
 */
using UnityEngine;

using System;

[System.Serializable]
public class EnemyX70aController : EnemyMainController
{
    public GameObject itsClub;
     private  GameObject[] itsClubInstance;
     private  bool isChildLost;
     
	public override  void StartControll (){
        int i;
		this.itsClubInstance = new GameObject[4];
		// Clubs 3 to 1 are swung around the body in 90-degree steps, while club 0 keeps the
		// unrotated spot 5.76 units above it.
		for (i = 3; i > 0; i -= 1)
		{
			this.itsClubInstance[i] = UnityEngine.Object.Instantiate(this.itsClub, this.itsTransform.position + Vector3.up * 5.76f, Quaternion.identity) as GameObject;
			this.itsClubInstance[i].transform.RotateAround(this.itsTransform.position, -Vector3.forward, i * 90);
			this.itsClubInstance[i].transform.parent = this.itsTransform;
		}
		this.itsClubInstance[0] = UnityEngine.Object.Instantiate(this.itsClub, this.itsTransform.position + Vector3.up * 5.76f, Quaternion.identity) as GameObject;
		this.itsClubInstance[0].transform.parent = this.itsTransform;
		this.isChildLost = false;
		this.itsArmSwitcher.SwitchArmament(true);
	}
	
	public override  void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance){
		if (!(theTargetDistance >= 200))
		{
			this.itsNavigator.MoveDirection(theTargetAngle, theTargetDistance, theTargetSpeed, (int)EnemyNavigatorMode.DISTANCE);
		}
		else if (!(theCameraDistance >= 320))
		{
			this.itsNavigator.TurnLeft();
		}
		else
		{
			this.itsNavigator.GoIdle();
		}
		// A destroyed club compares false, and isChildLost makes SelfDestroy run only once.
		if (!this.isChildLost && (!this.itsClubInstance[0] || !this.itsClubInstance[1] || !this.itsClubInstance[2] || !this.itsClubInstance[3]))
		{
			this.isChildLost = true;
			((LifeManager)this.GetComponent(typeof(LifeManager))).SelfDestroy();
		}
	}
	
	public override  int GetEnemyId (){
		return 70;
	}
}
