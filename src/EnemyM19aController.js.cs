/*
 * Carrier for enemy id 19 that spawns six itsChild copies in a ring at start and releases them
 * together. While isChildLost is false and the camera is within 45, a target under 28 triggers
 * ReleaseBomb; otherwise it turns left. Once the flag is set, MainControll does nothing.
 * ChildLost, which a child calls when it dies while docked, self-destroys the carrier only if the
 * children were not already released.
 */
using UnityEngine;

[System.Serializable]
public class EnemyM19aController : EnemyMainController {
   public GameObject itsChild;
   private GameObject[] itsChildInstance;
   private bool isChildLost;
   public EnemyM19aController(){}
   public override void  StartControll()  {
      GameObject child;
      int idx;
      itsChildInstance = new GameObject[6];
      // idx 5 down to 1 rotates the copies by 300 down to 60 degrees and stores each at its own
      // index. Slot 0 takes the unrotated copy made after the loop, so all six slots are filled.
      for (idx = 5; 0  < idx; --idx )
      {
         child = (GameObject)(GameObject.Instantiate( itsChild ,  itsTransform.position + Vector3.up * 0.64f ,  Quaternion.identity ));
         child.transform.RotateAround( itsTransform.position ,  -Vector3.forward ,  idx * 60 );
         child.transform.parent = itsTransform;
         itsChildInstance[ idx ] = child;
      }
      child = (GameObject)(GameObject.Instantiate( itsChild ,  itsTransform.position + Vector3.up * 0.64f ,  Quaternion.identity ));
      child.transform.parent = itsTransform;
      itsChildInstance[ 0 ] = child;
      isChildLost = false;
      itsArmSwitcher.SwitchArmament( true );
   }
   public override void  MainControll( float theTargetAngle ,   float theTargetDistance ,   float theTargetSpeed ,   float theCameraDistance  )  {
      if( ! isChildLost && 45  > theCameraDistance )
      {
         if( 28  > theTargetDistance )
         {
            ReleaseBomb();
         }
         else
         {
            itsNavigator.TurnLeft();
         }
      }
   }
   private void  ReleaseBomb (){
      GameObject child;
            System.Collections.IEnumerator iterator;
      iterator = itsChildInstance.GetEnumerator();
      while (iterator.MoveNext())
      {
         child = ((GameObject)(iterator.Current));
         // Null slots are skipped, which covers children already destroyed.
         if( null  != child )
         {
            child.GetComponent<DockingController>().DockOff();
         }
      }
      // Setting the flag stops MainControll and makes any later ChildLost do nothing.
      isChildLost = true;
      itsWarheadAction.UnlockFuse();
   }
   public virtual void  ChildLost (){
      if( ! isChildLost )
      {
         isChildLost = true;
         transform.GetComponent<LifeManager>().SelfDestroy();
      }
   }
   public override void  LifeCritical()  {
      ReleaseBomb();
   }
   public override int GetEnemyId()  {
      return 19;
   }
   public override void  Main (){}
}
