/*
 * Enemy id 14 switches its armament on at start, flies by any target within 50, and LifeCritical
 * self-fires its warhead with 0.05.
 */
using UnityEngine;

[System.Serializable]
public class EnemyM14Controller : EnemyMainController {
   public EnemyM14Controller(){}
   public override void  StartControll()  {
      itsArmSwitcher.SwitchArmament( true );
   }
   public override void  MainControll( float theTargetAngle ,   float theTargetDistance ,   float theTargetSpeed ,   float theCameraDistance  )  {
      if( 50  > theTargetDistance )
      {
         itsNavigator.MoveDirection( theTargetAngle ,   theTargetDistance ,   theTargetSpeed ,  (int)EnemyNavigatorMode.FLYBY  );
      }
      else
      {
         // Only reached when the target is 50 or farther: it turns right within 300 of the camera
         // and idles beyond.
         if( 300  > theCameraDistance )
         {
            itsNavigator.TurnRight();
         }
         else
         {
            itsNavigator.GoIdle();
         }
      }
   }
   public override void  LifeCritical()  {
      itsWarheadAction.SelfFire( 0.05f );
   }
   public override int GetEnemyId()  {
      return 14;
   }
   public override void  Main (){}
}
