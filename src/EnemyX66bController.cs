/*
 * Aims one turret gun around the rest angle it was given at spawn, driven by the phase that
 * SetActive sets. Phase 2 swings the gun back to rest and drops to idle phase 0 once it is within
 * one degree. Phase 1 tracks a target 10 to 52 units away and fires only while the gun is near
 * rest.
 */
using UnityEngine;

using System;

[System.Serializable]
public class EnemyX66bController : EnemyMainController
{
     /// <summary>
     /// This is the rest heading: the negated local z angle wrapped into -180..180, so z = 108
     /// gives -108.
     /// </summary>
     private float itsAngleMed;
     private int itsGunPhase;
     
	public override  void StartControll (){
		this.itsAngleMed = Mathf.Repeat(-this.itsTransform.localEulerAngles.z + 540, 360) - 180;
		this.itsGunPhase = 2;
	}
	
	public override  void MainControll (float theTargetAngle, float theTargetDistance, float theTargetSpeed, float theCameraDistance){
        float aGunOffset;
		float aTargetOffset;
		float aReturnAngle;
		int aGunPhase;
		aGunPhase = this.itsGunPhase;
		if (aGunPhase == 0)
		{
			return;
		}
		else if (aGunPhase == 1)
		{
			// Adding 900 (two and a half turns) before Repeat wraps the gun's deviation from rest
			// into -180..180.
			aGunOffset = Mathf.Repeat(-this.itsTransform.localEulerAngles.z - this.itsAngleMed + 900, 360) - 180;
			if (!(theTargetDistance >= 52))
			{
				if (!(10 >= theTargetDistance))
				{
					aTargetOffset = Mathf.Repeat(aGunOffset + theTargetAngle + 900, 360) - 180;
					// Only targets within 75 degrees of rest are tracked, and shots are fired only
					// while the gun itself is within 72 degrees of rest.
					if (!(Mathf.Abs(aTargetOffset) >= 75))
					{
						this.itsTransform.Rotate(Vector3.forward * Mathf.Clamp(theTargetAngle * -5, -180, 180) * Time.deltaTime);
						if (!(Mathf.Abs(aGunOffset) >= 72))
						{
							this.itsGunner.FireDirection(theTargetAngle, theTargetDistance, theTargetSpeed);
						}
					}
					else
					{
						// The return rate is twice the remaining angle, capped at 180 degrees a
						// second, so the swing slows near rest; a gun 30 degrees off turns at 60
						// degrees a second.
						aReturnAngle = Mathf.Repeat(-aGunOffset + 540, 360) - 180;
						this.itsTransform.Rotate(Vector3.forward * Mathf.Clamp(aReturnAngle * -2, -180, 180) * Time.deltaTime);
					}
				}
				else
				{
					aReturnAngle = Mathf.Repeat(-aGunOffset + 540, 360) - 180;
					this.itsTransform.Rotate(Vector3.forward * Mathf.Clamp(aReturnAngle * -2, -180, 180) * Time.deltaTime);
				}
			}
			else
			{
				aReturnAngle = Mathf.Repeat(-aGunOffset + 540, 360) - 180;
				this.itsTransform.Rotate(Vector3.forward * Mathf.Clamp(aReturnAngle * -2, -180, 180) * Time.deltaTime);
			}
		}
		else
		{
			aGunOffset = Mathf.Repeat(-this.itsTransform.localEulerAngles.z - this.itsAngleMed + 900, 360) - 180;
			aReturnAngle = Mathf.Repeat(-aGunOffset + 540, 360) - 180;
			if (!(1 >= Mathf.Abs(aReturnAngle)))
			{
				this.itsTransform.Rotate(Vector3.forward * Mathf.Clamp(aReturnAngle * -2, -180, 180) * Time.deltaTime);
			}
			else
			{
				this.itsGunPhase = 0;
			}
		}
	}
	
	public virtual  void SetActive (bool theValue){
		if (theValue)
		{
			this.itsGunPhase = 1;
		}
		else
		{
			this.itsGunPhase = 2;
		}
	}
	
	public override  int GetEnemyId (){
		return 66;
	}
}
