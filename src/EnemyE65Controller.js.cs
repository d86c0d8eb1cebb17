/*
 * Chooses one navigator action per call for enemy id 65 from target and camera distances. Within
 * 30 units of the target it flies by and fires when the target angle is under 90, and turns left
 * otherwise. Farther out it turns left while closer than 45 to the camera, and idles beyond that.
 */
using UnityEngine;

[System.Serializable]
public class EnemyE65Controller : EnemyMainController {
   public EnemyE65Controller(){}
   public override void  MainControll( float theTargetAngle ,   float theTargetDistance ,   float theTargetSpeed ,   float theCameraDistance  )  {
      if( 30  > theTargetDistance )
      {
         if( 90  > theTargetAngle )
         {
            itsNavigator.MoveDirection( theTargetAngle ,   theTargetDistance ,   theTargetSpeed ,  (int)EnemyNavigatorMode.FLYBY  );
            itsGunner.FireDirection( theTargetAngle ,   theTargetDistance ,   theTargetSpeed );
         }
         else
         {
            itsNavigator.TurnLeft();
         }
      }
      else
      {
         if( 45  > theCameraDistance )
         {
            itsNavigator.TurnLeft();
         }
         else
         {
            itsNavigator.GoIdle();
         }
      }
   }
   public override int GetEnemyId()  {
      return 65;
   }
   public override void  Main (){}
}
