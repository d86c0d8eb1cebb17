/*
 * Steers enemy id 94 toward nearby wreck objects, and chases or prowls when it holds none.
 * StartControll switches its armament on and starts SearchSequence, a coroutine that once per
 * second stores the nearest WreckBody-tagged object in itsTargetWreck. MainControll steers by that
 * field on each call. The search only runs while the field compares equal to null, so a held wreck
 * stays the goal until it is destroyed.
 */
using UnityEngine;

[System.Serializable]
public class EnemyE94Controller : EnemyMainController {
   /// <summary>
   /// Current wreck goal; null lets the search run and sends MainControll to its target-chasing
   /// branch.
   /// </summary>
   private GameObject itsTargetWreck;
   public EnemyE94Controller(){}
   public override void  StartControll()  {
      itsTargetWreck = null;
      itsArmSwitcher.SwitchArmament( true );
      StartCoroutine_Auto( SearchSequence() );
   }
   private System.Collections.IEnumerator SearchSequence()
   {
      GameObject[] wrecks;
      float distance;
      float nearestDistance;
      while( true )
      {
         // The wait comes first, so the first search runs one second after StartControll.
         yield return new WaitForSeconds( 1 );
         if( null  == itsTargetWreck )
         {
            wrecks = GameObject.FindGameObjectsWithTag( "WreckBody" );
            if( null  != wrecks && 0  < wrecks.Length )
            {
               // Starting at 300 caps the search radius: a single wreck at 320 units never wins,
               // and itsTargetWreck stays null.
               nearestDistance = 300;
               foreach( GameObject wreck in wrecks )
               {
                  // Vector2.Distance drops z, so only distance in the x-y plane counts.
                  distance = Vector2.Distance( itsTransform.position ,   wreck.transform.position );
                  if( nearestDistance > distance )
                  {
                     itsTargetWreck = wreck;
                     nearestDistance = distance;
                  }
               }
            }
         }
      }
   }
   public override void  MainControll( float theTargetAngle ,   float theTargetDistance ,   float theTargetSpeed ,   float theCameraDistance  )  {
      Vector2 targetPosistion;
      float targetAngle;
      float targetDistance;
      if( ! ( null  == itsTargetWreck ) )
      {
         // Local space puts the wreck relative to this enemy's facing, with local up as straight
         // ahead.
         targetPosistion = itsTransform.InverseTransformPoint( itsTargetWreck.transform.position );
         // Vector2.Angle returns 0 to 180, and multiplying by the sign of x makes it signed: a
         // wreck at local (1, 1) gives 45, and one at (-1, 1) gives -45.
         targetAngle = Vector2.Angle( targetPosistion ,   Vector2.up ) * Mathf.Sign( targetPosistion.x );
         targetDistance = targetPosistion.magnitude;
         // Under 5 units the mode depends on alignment: FREE within 15 degrees, FLYBY otherwise.
         // Farther away SHOOTING1 is used, and the speed argument is always zero.
         if( 5  > targetDistance )
         {
            if( 15  > Mathf.Abs( targetAngle ) )
            {
               itsNavigator.MoveDirection( targetAngle ,   targetDistance ,   0f ,  (int)EnemyNavigatorMode.FREE  );
            }
            else
            {
               itsNavigator.MoveDirection( targetAngle ,   targetDistance ,   0f ,  (int)EnemyNavigatorMode.FLYBY  );
            }
         }
         else
         {
            itsNavigator.MoveDirection( targetAngle ,   targetDistance ,   0f ,  (int)EnemyNavigatorMode.SHOOTING1  );
         }
      }
      else
      {
         if( 300  > theTargetDistance )
         {
            // The literal 5 is passed as the mode value. With a prowl error under 2 the enemy
            // chases; above that it prowls if itsProwlRange is zero or more.
            if( 2  > itsNavigator.GetProwlError() )
            {
               itsNavigator.MoveDirection( theTargetAngle ,   theTargetDistance ,   theTargetSpeed ,  5  );
            }
            else
            {
               if( 0  <= itsProwlRange )
               {
                  itsNavigator.ProwlAround();
               }
               else
               {
                  itsNavigator.MoveDirection( theTargetAngle ,   theTargetDistance ,   theTargetSpeed ,  5  );
               }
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
   }
   public override int GetEnemyId()  {
      return 94;
   }
   public override void  Main (){}
}
