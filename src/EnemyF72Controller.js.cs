/*
 * Enemy id 72 keeps no state. It approaches any target within 300 units in SHOOTING2 mode and
 * fires inside 25. Farther targets make it prowl when itsProwlRange is non-negative, and go free
 * otherwise.
 */
using UnityEngine;

[System.Serializable]
public class EnemyF72Controller : EnemyMainController {
   public EnemyF72Controller(){}
   public override void  MainControll( float theTargetAngle ,   float theTargetDistance ,   float theTargetSpeed ,   float theCameraDistance  )  {
      if( 300  > theTargetDistance )
      {
         itsNavigator.MoveDirection( theTargetAngle ,   theTargetDistance ,   theTargetSpeed ,  (int)EnemyNavigatorMode.SHOOTING2  );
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
   public override int GetEnemyId()  {
      return 72;
   }
   public override void  Main (){}
}
