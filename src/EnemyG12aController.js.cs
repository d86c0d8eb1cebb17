/*
 * Builds a ring of eight itsRim copies around enemy id 12 at start. It then only turns left while
 * within 55 of the camera and idles otherwise. The wreck release rate is set to zero when
 * SortieManager.itsShortLevel exceeds 9, and the armament is switched on.
 */
using UnityEngine;

[System.Serializable]
public class EnemyG12aController : EnemyMainController {
   public GameObject itsRim;
   public EnemyG12aController(){}
   public override void  StartControll()  {
      GameObject rim;
      int idx;
      // Each copy starts 6.2 units above the center and is rotated about z by idx times 45, so idx
      // 7 down to 1 gives 315 down to 45. The copy made after the loop stays at 0. Parenting makes
      // the rims follow the body.
      for (idx = 7; 0  < idx; --idx )
      {
         rim = (GameObject)(GameObject.Instantiate( itsRim ,  itsTransform.position + Vector3.up * 6.2f ,  Quaternion.identity ));
         rim.transform.RotateAround( itsTransform.position ,  -Vector3.forward ,  idx * 45 );
         rim.transform.parent = itsTransform;
      }
      rim = (GameObject)(GameObject.Instantiate( itsRim ,  itsTransform.position + Vector3.up * 6.2f ,  Quaternion.identity ));
      rim.transform.parent = itsTransform;
      if( 9  < SortieManager.itsShortLevel )
      {
         itsWreckReleaserController.SetReleaseRate( 0f );
      }
      itsArmSwitcher.SwitchArmament( true );
   }
   public override void  MainControll( float theTargetAngle ,   float theTargetDistance ,   float theTargetSpeed ,   float theCameraDistance  )  {
      if( 55  > theCameraDistance )
      {
         itsNavigator.TurnLeft();
      }
      else
      {
         itsNavigator.GoIdle();
      }
   }
   public override int GetEnemyId()  {
      return 12;
   }
   public override void  Main (){}
}
