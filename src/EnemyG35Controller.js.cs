/*
 * Enemy id 35 switches its armament on at start, then turns left while within 50 of the camera and
 * idles otherwise. It ignores the target values.
 */
using UnityEngine;

[System.Serializable]
public class EnemyG35Controller : EnemyMainController {
   public EnemyG35Controller(){}
   public override void  StartControll()  {
      itsArmSwitcher.SwitchArmament( true );
   }
   public override void  MainControll( float theTargetAngle ,   float theTargetDistance ,   float theTargetSpeed ,   float theCameraDistance  )  {
      if( 50  > theCameraDistance )
      {
         itsNavigator.TurnLeft();
      }
      else
      {
         itsNavigator.GoIdle();
      }
   }
   public override int GetEnemyId()  {
      return 35;
   }
   public override void  Main (){}
}
