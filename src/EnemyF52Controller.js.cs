/*
 * Steers enemy id 52 toward a target within 300 units in the mode held in itsAttackMode, and fires
 * only inside 25. StartControll sets SHOOTING2, and LifeCritical switches to ESCAPE, which stays
 * for later calls. Out of range it prowls when itsProwlRange is non-negative and goes free
 * otherwise.
 */
using UnityEngine;

[System.Serializable]
public class EnemyF52Controller : EnemyMainController {
   private EnemyNavigatorMode itsAttackMode;
   public EnemyF52Controller(){}
   public override void  StartControll()  {
      itsAttackMode = EnemyNavigatorMode.SHOOTING2;
   }
   public override void  MainControll( float theTargetAngle ,   float theTargetDistance ,   float theTargetSpeed ,   float theCameraDistance  )  {
      if( 300  > theTargetDistance )
      {
         itsNavigator.MoveDirection( theTargetAngle ,   theTargetDistance ,   theTargetSpeed ,  (int)itsAttackMode );
         if( 25  > theTargetDistance )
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
      itsAttackMode = EnemyNavigatorMode.ESCAPE;
   }
   public override int GetEnemyId()  {
      return 52;
   }
   public override void  Main (){}
}
