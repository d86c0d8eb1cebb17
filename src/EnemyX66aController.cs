/*
 * Drives an enemy that rings itself with five gun children and a matching set of minions, and
 * leaves the scene once a gun or, after minions have appeared, a minion goes missing, or once it
 * is hit. StartControll fills the five gun slots. MainControll runs each frame: it switches all
 * guns on or off by target range and inspects one slot of each array per call, cycling through
 * them. GoawaySequence is started from MainControll or ImpactOccurred. It sets the shared
 * itsGoawayFlag at once, so MainControll does nothing on later frames, then stows the guns,
 * withdraws the minions and destroys the object three seconds later.
 */
using UnityEngine;

using System;
using System.Collections;

[System.Serializable]
public class EnemyX66aController : EnemyMainController
{
    public GameObject itsGun;
    public GameObject itsMinion;
    public GameObject itsGoawayEffect;
     /// <summary>
     /// Both arrays have five slots, and an entry compares false once its object is destroyed,
     /// which is how lost guns and minions are detected.
     /// </summary>
     private EnemyX66bController[]  itsGunControllers;
     private EnemyX02Controller[]  itsMinionControllers;
     /// <summary>
     /// This becomes true the first time a checked slot holds a live minion; from then on an empty
     /// minion slot ends the fight instead of spawning a replacement.
     /// </summary>
     private  bool itsMinionFlag;
     private  bool itsGoawayFlag;
     /// <summary>
     /// 0 means the guns are idle and 1 means they are active; 2 is set by GoawaySequence so that
     /// neither toggle branch in MainControll matches again.
     /// </summary>
     private int itsGunPhase;
     private int itsTestIndex;
     
	public override  void StartControll (){
        Transform aGunTransform;
		int i;
		this.itsGunControllers = new EnemyX66bController[5];
		this.itsMinionControllers = new EnemyX02Controller[5];
		Vector3 aGunPosition;
		aGunPosition = this.itsTransform.position + Vector3.up * 20.7f;
		// Each gun starts 20.7 units above the body and is swung around it in 72-degree steps, for
		// example -180 for i = 0 and 108 for i = 4. Parenting afterwards keeps that spacing as the
		// body turns.
		for (i = 4; i >= 0; i -= 1)
		{
			this.itsGunControllers[i] = (UnityEngine.Object.Instantiate(this.itsGun, aGunPosition, Quaternion.identity) as GameObject).GetComponent(typeof(EnemyX66bController)) as EnemyX66bController;
			aGunTransform = this.itsGunControllers[i].transform;
			aGunTransform.RotateAround(this.itsTransform.position,  -Vector3.forward, i * 72 - 180);
			aGunTransform.parent = this.itsTransform;
		}
		this.itsMinionFlag = false;
		this.itsGoawayFlag = false;
		this.itsGunPhase = 0;
		this.itsTestIndex = 0;
	}
	
	public override  void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance){
        EnemyX66bController aGunController;
		GameObject aMinion;
		if (!this.itsGoawayFlag)
		{
			if (!(theCameraDistance >= 300))
			{
				this.itsNavigator.TurnLeft();
			}
			if (!(theTargetDistance >= 200))
			{
				if (this.itsGunPhase == 0)
				{
					System.Collections.IEnumerator aActivateEnumerator = (this.itsGunControllers).GetEnumerator();
					while (aActivateEnumerator.MoveNext())
					{
						var aActivateCurrent = aActivateEnumerator.Current;
						aGunController = (EnemyX66bController)aActivateCurrent;
						if (aGunController)
						{
							aGunController.SetActive(true);
						}
					}
					// Phase 1 is set after the loop, so activation happens once per approach
					// rather than on every frame.
					this.itsGunPhase = 1;
				}
			}
			else if (this.itsGunPhase == 1)
			{
				System.Collections.IEnumerator aDeactivateEnumerator = (this.itsGunControllers).GetEnumerator();
				while (aDeactivateEnumerator.MoveNext())
				{
					var aDeactivateCurrent = aDeactivateEnumerator.Current;
					aGunController = (EnemyX66bController)aDeactivateCurrent;
					if (aGunController)
					{
						aGunController.SetActive(false);
					}
				}
				this.itsGunPhase = 0;
			}
			// A destroyed gun reads as false here, so losing any gun triggers the departure when
			// its slot comes up.
			if (!this.itsGunControllers[this.itsTestIndex])
			{
				StartCoroutine_Auto(GoawaySequence());
			}
			if (this.itsMinionControllers[this.itsTestIndex])
			{
				this.itsMinionFlag = true;
			}
			else if (this.itsMinionFlag)
			{
				// A gun lost in this slot may have started the sequence already this frame.
				if (!this.itsGoawayFlag) StartCoroutine_Auto(GoawaySequence());
			}
			else
			{
				aMinion = UnityEngine.Object.Instantiate(this.itsMinion, this.itsTransform.position - this.itsTransform.position.normalized * 70, Quaternion.identity) as GameObject;
				// The minion is swung around the body by index * 72 + 36 degrees, for example 36
				// for slot 0 and 324 for slot 4.
				aMinion.transform.RotateAround(this.itsTransform.position, Vector3.forward, this.itsTestIndex * 72 + 36);
				this.itsMinionControllers[this.itsTestIndex] = aMinion.GetComponent(typeof(EnemyX02Controller)) as EnemyX02Controller;
			}
			// After slot 4 the index wraps to 0, so each slot is revisited on every fifth call.
			this.itsTestIndex = ((this.itsTestIndex < 4) ? checked(this.itsTestIndex + 1) : 0);
		}
	}
	
	public override  void ImpactOccurred (){
		if (!this.itsGoawayFlag)
		{
			StartCoroutine_Auto(GoawaySequence());
		}
	}
	
	public virtual  System.Collections.IEnumerator GoawaySequence (){
        GameObject aEffectInstance;
		// The flag is set before the first yield, so it is already true when StartCoroutine_Auto
		// returns.
		this.itsGoawayFlag = true;
		foreach (EnemyX66bController aGunController in this.itsGunControllers)
		{
			if (aGunController)
			{
				aGunController.SetActive(false);
			}
		}
		this.itsGunPhase = 2;
		foreach (EnemyX02Controller aMinionController in this.itsMinionControllers)
		{
			if (aMinionController)
			{
				aMinionController.Withdraw();
			}
		}
		yield return new WaitForSeconds(2);
		aEffectInstance = UnityEngine.Object.Instantiate(this.itsGoawayEffect, this.itsTransform.position - Vector3.forward * 5, Quaternion.identity) as GameObject;
		// The effect follows the body for one second and is then detached, so destroying this
		// object, which takes the parented guns with it, leaves the effect in place.
		aEffectInstance.transform.parent = this.itsTransform;
		yield return new WaitForSeconds(1);
		aEffectInstance.transform.parent = null;
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	public override  int GetEnemyId (){
		return 66;
	}
}
