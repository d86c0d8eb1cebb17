/*
 * Enemy id 30 flies by a target within 50 and fires inside 30. itsHoldTime starts 10 seconds after
 * StartControll and moves to 2 seconds ahead on every call while the target is close. Until that
 * time passes the enemy idles; after it, the enemy turns right when within 70 of the camera.
 */
using UnityEngine;

[System.Serializable]
public class EnemyM30Controller : EnemyMainController {
   private float itsHoldTime;
   public EnemyM30Controller(){}
   public override void  StartControll()  {
      itsHoldTime = Time.time + 10;
   }
   public override void  MainControll( float theTargetAngle ,   float theTargetDistance ,   float theTargetSpeed ,   float theCameraDistance  )  {
      if( 50  > theTargetDistance )
      {
         itsNavigator.MoveDirection( theTargetAngle ,   theTargetDistance ,   theTargetSpeed ,  (int)EnemyNavigatorMode.FLYBY  );
         itsHoldTime = Time.time + 2;
         if( 30  > theTargetDistance )
         {
            itsGunner.FireDirection( theTargetAngle ,   theTargetDistance ,   theTargetSpeed );
         }
      }
      else
      {
         if( itsHoldTime < Time.time )
         {
            if( 70  > theCameraDistance )
            {
               itsNavigator.TurnRight();
            }
            else
            {
               itsNavigator.GoIdle();
            }
         }
         else
         {
            itsNavigator.GoIdle();
         }
      }
   }
   public override int GetEnemyId()  {
      return 30;
   }
   public override void  Main (){}
}
