/*
 * Steers enemy id 32 toward a target within 150 units in the mode held in itsAttackMode, and fires
 * only inside 30. StartControll sets SHOOTING2, and LifeCritical switches to ESCAPE, which nothing
 * resets. Out of range it patrols when itsProwlRange is non-negative and goes free otherwise.
 */
using UnityEngine;

[System.Serializable]
public class EnemyF32Controller : EnemyMainController {
   private EnemyNavigatorMode itsAttackMode;
   public EnemyF32Controller(){}
   public override void  StartControll()  {
      itsAttackMode = EnemyNavigatorMode.SHOOTING2;
   }
   public override void  MainControll( float theTargetAngle ,   float theTargetDistance ,   float theTargetSpeed ,   float theCameraDistance  )  {
      if( 150  > theTargetDistance )
      {
         itsNavigator.MoveDirection( theTargetAngle ,   theTargetDistance ,   theTargetSpeed ,  (int)itsAttackMode );
         if( 30  > theTargetDistance )
         {
            itsGunner.FireDirection( theTargetAngle ,   theTargetDistance ,   theTargetSpeed );
         }
      }
      else
      {
         if( 0  <= itsProwlRange )
         {
            itsNavigator.PatrolAround( -1 );
         }
         else
         {
            itsNavigator.GoFree();
         }
      }
   }
   public override void  LifeCritical()  {
      itsAttackMode = EnemyNavigatorMode.ESCAPE;
   }
   public override int GetEnemyId()  {
      return 32;
   }
   public override void  Main (){}
}
