/*
 * Enemy id 10 turns left while within 45 of the camera and idles otherwise, and toggles its
 * armament by target distance. The armament turns on under 70 and off beyond 80, so a target at 75
 * leaves the current state unchanged. The fuse unlocks once, the first time the target comes
 * within 50, and LifeCritical self-fires the warhead with 0.05.
 */
using UnityEngine;

[System.Serializable]
public class EnemyM10Controller : EnemyMainController {
   private bool isHotflailActive;
   private bool isWarheadActive;
   public EnemyM10Controller(){}
   public override void  StartControll()  {
      isHotflailActive = false;
      isWarheadActive = false;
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
      if( isHotflailActive )
      {
         if( 80  < theTargetDistance )
         {
            isHotflailActive = false;
            itsArmSwitcher.SwitchArmament( false );
         }
      }
      else
      {
         if( 70  > theTargetDistance )
         {
            isHotflailActive = true;
            itsArmSwitcher.SwitchArmament( true );
         }
      }
      if( ! isWarheadActive && 50  > theTargetDistance )
      {
         isWarheadActive = true;
         itsWarheadAction.UnlockFuse();
      }
   }
   public override void  LifeCritical()  {
      itsWarheadAction.SelfFire( 0.05f );
   }
   public override int GetEnemyId()  {
      return 10;
   }
   public override void  Main (){}
}
