/*
 * Keeps a disabled renderer hidden until this object's grandparent is destroyed, checking every
 * 0.1 seconds, then enables it. A renderer that is already enabled is left alone.
 */
using UnityEngine;
using System.Collections;
// 装備のトレードマークが、装置に設置されるのを待って表示をオンにします。
[System.Serializable]
public class BlipPlaneStarter : MonoBehaviour {
  private Renderer itsRenderer;	// 装備のトレードマークのRendererを設定します。
  /// <summary>
  /// Cached once in Start; the loop tests this cached Transform, so only its destruction ends the
  /// wait.
  /// </summary>
  private Transform itsParent;	// ディフォルトのProjector機材を設定します。

  //-------------------------------------------------------------------
  public IEnumerator Start() {
    // 装備のトレードマークのRendererを設定します。
    itsRenderer = renderer;
    // ディフォルトのProjector機材を設定します。
    itsParent = transform.parent.parent;
    // 装備のトレードマークのRendererがオフのとき処理します。
    if(!itsRenderer.enabled) {
      // ディフォルトのProjector機材が存在する間、条件分岐を繰り返します。
      while(itsParent) {
        // 0.1秒の遅延を開始します。
        yield return new WaitForSeconds(0.1f);
      }
      // 装備のトレードマークのRendererをオンにします。
      itsRenderer.enabled = true;
    }
  }
}
