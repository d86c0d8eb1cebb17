/*
 * Enemy id 55 switches its armament on at start, turns left while within 45 of the camera and
 * idles otherwise. LifeCritical self-fires its warhead with 0.05.
 */
using UnityEngine;

[System.Serializable]
public class EnemyM55Controller : EnemyMainController {
   public EnemyM55Controller(){}
   public override void  StartControll()  {
      itsArmSwitcher.SwitchArmament( true );
   }
   public override void  MainControll( float theTargetAngle ,   float theTargetDistance ,   float theTargetSpeed ,   float theCameraDistance  )  {
      if( 45  > theCameraDistance )
      {
         itsNavigator.TurnLeft();
      }
      else
      {
         itsNavigator.GoIdle();
      }
   }
   public override void  LifeCritical()  {
      itsWarheadAction.SelfFire( 0.05f );
   }
   public override int GetEnemyId()  {
      return 55;
   }
   public override void  Main (){}
}
