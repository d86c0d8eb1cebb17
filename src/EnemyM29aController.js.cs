/*
 * Enemy id 29 carries a child named EnemyM29b as its head. While holding the head it flies by
 * targets within 100 and releases the head when the target is under 28 units and within 5 degrees
 * of straight ahead. Farther targets make it turn right within 150 of the camera, or idle. After
 * release it idles and unlocks its fuse once.
 */
using UnityEngine;

[System.Serializable]
public class EnemyM29aController : EnemyMainController {
   public GameObject itsReleaseEffect;
   private GameObject itsHead;
   private bool isHeadLost;
   public EnemyM29aController(){}
   public override void  StartControll()  {
      // Transform.Find with a plain name searches only direct children.
      itsHead = itsTransform.Find( "EnemyM29b" ).gameObject;
      isHeadLost = false;
   }
   public override void  MainControll( float theTargetAngle ,   float theTargetDistance ,   float theTargetSpeed ,   float theCameraDistance  )  {
      if( null  != itsHead )
      {
         if( 100  > theTargetDistance )
         {
            itsNavigator.MoveDirection( theTargetAngle ,   theTargetDistance ,   theTargetSpeed ,  (int)EnemyNavigatorMode.FLYBY  );
            if( 28  > theTargetDistance )
            {
               if( 5  > Mathf.Abs( theTargetAngle ) )
               {
                  ReleaseHead();
               }
            }
         }
         else
         {
            if( 150  > theCameraDistance )
            {
               itsNavigator.TurnRight();
            }
            else
            {
               itsNavigator.GoIdle();
            }
         }
      }
      else
      {
         itsNavigator.GoIdle();
         if( ! isHeadLost )
         {
            isHeadLost = true;
            itsWarheadAction.UnlockFuse();
         }
      }
   }
   private void  ReleaseHead (){
      ((DockingController)(itsHead.GetComponent( typeof( DockingController ) ))).DockOff();
      // Clearing itsHead sends later MainControll calls to the released branch. The effect spawns
      // 0.8 units along local up, at this enemy's rotation.
      itsHead = null;
      GameObject.Instantiate( itsReleaseEffect ,  itsTransform.TransformPoint( Vector3.up * 0.8f ) ,  itsTransform.rotation );
   }
   public override void  LifeCritical()  {
      itsWarheadAction.SelfFire( 0.05f );
   }
   public override int GetEnemyId()  {
      return 29;
   }
   public override void  Main (){}
}
