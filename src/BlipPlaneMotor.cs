/*
 * Holds this object at its starting world rotation, or at that rotation turned 180 degrees about Y
 * while stealth mode is on. A coroutine checks visibility once a second. While the renderer is
 * visible, it re-applies the stored rotation every 0.1 seconds, overwriting any rotation the
 * object has picked up. SetStealthMode applies the change immediately.
 */
using UnityEngine;
using System.Collections;
// カメラの方向に正対するトレードマークを設置します。

[System.Serializable]
public class BlipPlaneMotor : MonoBehaviour {
  private Transform itsTransform;	// ゲートオブジェクトのトランスフォームを設定します。
  private Renderer itsRenderer;  // ゲートオブジェクトのレンダラーを設定します。
  /// <summary>
  /// Captured in Awake, so it is the world rotation at creation.
  /// </summary>
  private Quaternion itsNormalRotation;  // 初期位置時のクオタニオンを設定します。
  /// <summary>
  /// Built from the normal rotation's Euler angles with 180 added to Y; for example, (0, 30, 0)
  /// becomes (0, 210, 0).
  /// </summary>
  private Quaternion itsReverseRotation;  // 反転時のクオタニオンを設定します。
  /// <summary>
  /// Written by SetStealthMode and re-applied by the Start loop.
  /// </summary>
  private Quaternion itsRotation;  // 現在のクオタニオンを設定します。

  //-------------------------------------------------------------------
  // 表示に関わる処理を始めます。
  public void Awake() {
    // ゲートオブジェクトのトランスフォームを設定します。
    itsTransform = transform;
    // ゲートオブジェクトのレンダラーを設定します。
    itsRenderer = renderer;
    // 初期位置時のクオタニオンを設定します。
    itsNormalRotation = itsTransform.rotation;
    // 反転時のクオタニオンを設定します。
    itsReverseRotation.eulerAngles = itsNormalRotation.eulerAngles+new Vector3(0, 180, 0);
    // 現在のクオタニオンを設定します。
    itsRotation = itsNormalRotation;
  }
  //-------------------------------------------------------------------
  // 表示に関わる処理を始めます。
  public IEnumerator Start() {
    // 無限に条件分岐を繰り返します。
    while(true) {
      // 自分が見えるようになるまで、条件分岐を繰り返します。
      while(!itsRenderer.isVisible) {
        // 1秒の 遅延を開始します。
        yield return new WaitForSeconds(1);
      }
      // 自分が見えている間、条件分岐を繰り返します。
      while(itsRenderer.isVisible) {
        // 0.1秒の遅延を開始します。
        yield return new WaitForSeconds (0.1f);
        // Transformのローテションを正体のクオタニオンに設定します。
        itsTransform.rotation = itsRotation;
      }
    }
  }
  //-------------------------------------------------------------------
  public void SetStealthMode(bool theValue) {
    // ステルスモードがオンのときからだの向きを反対にします。
    itsRotation = theValue?itsReverseRotation:itsNormalRotation;
    // Transformのローテションを正体のクオタニオンに設定します。
    itsTransform.rotation = itsRotation;
  }
}
