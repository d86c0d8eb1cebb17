/*
 * Detachable head of enemy id 29 that idles while docked and attacks after release.
 * DockingAction(false) starts phase 1, where it goes free for 0.2 seconds. It then unlocks the
 * fuse, switches its armament on and enters phase 2, chasing the target in SHOOTING1 on every
 * later call.
 */
using UnityEngine;

[System.Serializable]
public class EnemyM29bController : EnemyMainController {
   private int itsDockPhase;
   private float itsWaightTime;
   public EnemyM29bController(){}
   public override void  StartControll()  {
      itsDockPhase = 0;
   }
   public override void  MainControll( float theTargetAngle ,   float theTargetDistance ,   float theTargetSpeed ,   float theCameraDistance  )  {
      switch( itsDockPhase )
      {
         case 0:
         {
            itsNavigator.GoIdle();
         }break;
         case 1:
         {
            itsNavigator.GoFree();
            if( itsWaightTime < Time.time )
            {
               itsDockPhase = 2;
               itsWarheadAction.UnlockFuse();
               itsArmSwitcher.SwitchArmament( true );
            }
         }break;
         case 2:
         {
            itsNavigator.MoveDirection( theTargetAngle ,   theTargetDistance ,   theTargetSpeed ,  (int)EnemyNavigatorMode.SHOOTING1  );
         }break;
      }
   }
   public override void  DockingAction( bool theStatus )  {
      if( ! theStatus )
      {
         itsDockPhase = 1;
         itsWaightTime = Time.time + 0.2f;
      }
   }
   public override int GetEnemyId()  {
      return 29;
   }
   public override void  Main (){}
}
