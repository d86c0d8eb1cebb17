/*
 * Child part of enemy id 19. It waits while docked, then homes in on the target once released.
 * DockingAction(false) starts phase 1, where it goes free for up to 0.5 seconds and moves to phase
 * 2 early if the target is within 75 degrees either side. Phase 2 homes in with SHOOTING1 and
 * unlocks the fuse once within 8; phase 3 keeps homing.
 */
using UnityEngine;

[System.Serializable]
public class EnemyM19bController : EnemyMainController {
   private int itsDockPhase;
   private float itsWaightTime;
   public EnemyM19bController(){}
   public override void  StartControll()  {
      itsDockPhase = 0;
   }
   public override void  MainControll( float theTargetAngle ,   float theTargetDistance ,   float theTargetSpeed ,   float theCameraDistance  )  {
      switch( itsDockPhase )
      {
         // Docked: no navigator call, so the parent carries it.
         case 0:
         {
         }break;
         case 2:
         {
            itsNavigator.MoveDirection( theTargetAngle ,   theTargetDistance ,   theTargetSpeed ,  (int)EnemyNavigatorMode.SHOOTING1  );
            if( 8  > theTargetDistance )
            {
               itsDockPhase = 3;
               itsWarheadAction.UnlockFuse();
            }
         }break;
         case 1:
         {
            itsNavigator.GoFree();
            if( 75  > Mathf.Abs( theTargetAngle ) )
            {
               itsDockPhase = 2;
            }
            else
            {
               if( itsWaightTime < Time.time )
               {
                  itsDockPhase = 2;
               }
            }
         }break;
         case 3:
         {
            itsNavigator.MoveDirection( theTargetAngle ,   theTargetDistance ,   theTargetSpeed ,  (int)EnemyNavigatorMode.SHOOTING1  );
         }break;
      }
   }
   public override void  LifeCritical()  {
      itsWarheadAction.SelfFire( 0.05f );
   }
   /// <summary>
   /// Only a death while still docked (phase 0) is reported to the parent. Its ChildLost then
   /// self-destroys the parent unless the children were already released.
   /// </summary>
   public virtual void  LifeGone (){
      Transform parentTransform;
      if( itsDockPhase == 0 )
      {
         parentTransform = itsTransform.parent;
         if( null  != parentTransform )
         {
            parentTransform.GetComponent<EnemyM19aController>().ChildLost();
         }
      }
   }
   public override void  DockingAction( bool theStatus )  {
      if( ! theStatus )
      {
         itsDockPhase = 1;
         itsWaightTime = Time.time + 0.5f;
      }
   }
   public override int GetEnemyId()  {
      return 19;
   }
   public override void  Main (){}
}
