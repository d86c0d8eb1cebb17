/*
 * Steers enemy id 33 toward a target within 300 units in the mode held in itsAttackMode, and fires
 * only inside 28. StartControll sets SHOOTING1, and LifeCritical switches to NORMAL for the rest
 * of its life. Out of range it prowls when itsProwlRange is non-negative and goes free otherwise.
 */
using UnityEngine;

[System.Serializable]
public class EnemyF33Controller : EnemyMainController {
   private EnemyNavigatorMode itsAttackMode;
   public EnemyF33Controller(){}
   public override void  StartControll()  {
      itsAttackMode = EnemyNavigatorMode.SHOOTING1;
   }
   public override void  MainControll( float theTargetAngle ,   float theTargetDistance ,   float theTargetSpeed ,   float theCameraDistance  )  {
      if( 300  > theTargetDistance )
      {
         itsNavigator.MoveDirection( theTargetAngle ,   theTargetDistance ,   theTargetSpeed ,  (int)itsAttackMode );
         if( 28  > theTargetDistance )
         {
            itsGunner.FireDirection( theTargetAngle ,   theTargetDistance ,   theTargetSpeed );
         }
      }
      else
      {
         if( 0  <= itsProwlRange )
         {
            itsNavigator.ProwlAround();
         }
         else
         {
            itsNavigator.GoFree();
         }
      }
   }
   public override void  LifeCritical()  {
      itsAttackMode = EnemyNavigatorMode.NORMAL;
   }
   public override int GetEnemyId()  {
      return 33;
   }
   public override void  Main (){}
}
