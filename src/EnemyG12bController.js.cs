/*
 * Detachable part reporting enemy id 12. It fires at targets inside 30 in every phase. Phase 0
 * idles while docked. DockingAction(false) starts phase 1, where it goes free for a random 0.1 to
 * 0.6 seconds, then calls ForceEnding and idles in phase 2.
 */
using UnityEngine;

[System.Serializable]
public class EnemyG12bController : EnemyMainController {
   private int itsDockPhase;
   private float itsLifeTime;
   public EnemyG12bController(){}
   public override void  StartControll()  {
      itsDockPhase = 0;
      itsLifeTime = Mathf.Infinity;
   }
   public override void  MainControll( float theTargetAngle ,   float theTargetDistance ,   float theTargetSpeed ,   float theCameraDistance  )  {
      if( 30  > theTargetDistance )
      {
         itsGunner.FireDirection( theTargetAngle ,   theTargetDistance ,   theTargetSpeed );
      }
      switch( itsDockPhase )
      {
         case 0:
         {
            itsNavigator.GoIdle();
         }break;
         case 1:
         {
            itsNavigator.GoFree();
            if( itsLifeTime < Time.time )
            {
               // Moving to phase 2 first means ForceEnding runs only once.
               itsDockPhase = 2;
                  ((LifeManager)(GetComponent( typeof( LifeManager ) ))).ForceEnding();
            }
         }break;
         case 2:
         {
            itsNavigator.GoIdle();
         }break;
      }
   }
   public override void  DockingAction( bool theStatus )  {
      if( ! theStatus )
      {
         itsDockPhase = 1;
         itsLifeTime = Time.time + Random.Range( 0.1f ,   0.6f );
      }
   }
   public override int GetEnemyId()  {
      return 12;
   }
   public override void  Main (){}
}
