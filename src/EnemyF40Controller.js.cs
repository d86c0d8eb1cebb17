/*
 * Runs a timed attack cycle for enemy id 40 against targets within 300 units. Phase 0 waits for
 * the target to come inside 45; after that phases 1 and 2 alternate on itsPhaseLimit deadlines and
 * change itsAttackMode, which is passed to the navigator on every call. It fires inside 25, and
 * leaving the 300 range resets it to phase 0 with SHOOTING1.
 */
using UnityEngine;

[System.Serializable]
public class EnemyF40Controller : EnemyMainController {
   private EnemyNavigatorMode itsAttackMode;
   private int itsAttackPhase;
   /// <summary>
   /// Time.time deadline for the current phase. The Infinity set by StartControll is replaced on
   /// the first entry to phase 1.
   /// </summary>
   private float itsPhaseLimit;
   public EnemyF40Controller(){}
   public override void  StartControll()  {
      itsAttackMode = EnemyNavigatorMode.SHOOTING1;
      itsAttackPhase = 0;
      itsPhaseLimit = Mathf.Infinity;
   }
   public override void  MainControll( float theTargetAngle ,   float theTargetDistance ,   float theTargetSpeed ,   float theCameraDistance  )  {
      if( 300  > theTargetDistance )
      {
      switch( itsAttackPhase )
      {
         case 1:
         {
            if( itsPhaseLimit < Time.time )
            {
               // If phase 1 expires with the target under 30, the mode switches to ESCAPE for 1
               // second. Otherwise the deadline moves 5 seconds ahead and the mode is kept.
               if( 30  > theTargetDistance )
               {
                  itsAttackMode = EnemyNavigatorMode.ESCAPE;
                  itsAttackPhase = 2;
                  itsPhaseLimit = Time.time + 1;
               }
               else
               {
                  itsPhaseLimit = Time.time + 5;
               }
            }
         }break;
         case 2:
         {
            if( itsPhaseLimit < Time.time )
            {
               itsAttackMode = EnemyNavigatorMode.SHOOTING2;
               itsAttackPhase = 1;
               // Random.Range with int arguments excludes the maximum, so SHOOTING2 lasts a whole
               // 10 to 19 seconds.
               itsPhaseLimit = Time.time + Random.Range( 10 ,   20 );
            }
         }break;
         default:
         {
            if( 45  > theTargetDistance )
            {
               // Entering phase 1 from here keeps SHOOTING1 for 5 to 9 whole seconds. Only a
               // return from phase 2 sets SHOOTING2.
               itsAttackPhase = 1;
               itsPhaseLimit = Time.time + Random.Range( 5 ,   10 );
            }
         }break;
      }
         itsNavigator.MoveDirection( theTargetAngle ,   theTargetDistance ,   theTargetSpeed ,  (int)itsAttackMode );
         if( 25  > theTargetDistance )
         {
            itsGunner.FireDirection( theTargetAngle ,   theTargetDistance ,   theTargetSpeed );
         }
      }
      else
      {
         if( 0  < itsAttackPhase )
         {
            itsAttackMode = EnemyNavigatorMode.SHOOTING1;
            itsAttackPhase = 0;
         }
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
      return 40;
   }
   public override void  Main (){}
}
