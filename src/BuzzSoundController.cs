/*
 * Plays a looping warning through LoopAudio while this object is near the object named
 * "GameMonitor". Start waits until the distance is at most 59, starts the sound, then waits until
 * the distance reaches 61 before stopping it. The 2-unit gap and the one-second pauses keep the
 * sound from switching on and off at the boundary.
 */
using UnityEngine;
using System.Collections;
// ゲームモニタに近づいたとき警告サウンドを鳴らします。
[System.Serializable]
public class BuzzSoundController : MonoBehaviour {
  private Transform itsTransform;	// 自機のトランスフォームを設定します。
  private LoopAudio itsLoopAudio;	// プレイヤーシップに付属する警告サウンドの取得変数を設定します。
  /// <summary>
  /// Found by name once in Start, so the object must already exist at that point.
  /// </summary>
  private Transform itsTarget;	// 距離判定に使用するオブジェクトのトランスフォームを設定します。
  private bool isActive;	// 自機とオブジェクトとの距離関係を設定します。

  //-------------------------------------------------------------------
  // 起動に関する変数を初期化します。
  public void Awake() {
    // 自機のトランスフォームを設定します。
    itsTransform = transform;
    // プレイヤーシップに付属するLoopAudioの取得変数を設定します。
    itsLoopAudio = GetComponent<LoopAudio>();
    // 距離関係の状態を偽に設定します。
    isActive = false;
  }
  //-------------------------------------------------------------------
  public IEnumerator Start() {
    // 距離判定に使用するオブジェクトのトランスフォームを設定します。
    itsTarget = GameObject.Find("GameMonitor").transform;
    // 無限繰り返しを開始します。
    while(true) {
      // 距離判定に使用するオブジェクトとの距離が59以下になるまで条件分岐を繰り返します。
      while(59 < (itsTarget.position-itsTransform.position).magnitude) {
        // 0.1秒の遅延を設定します。
        yield return new WaitForSeconds(0.1f);
      }
      // プレイヤーシップに付属するLoopAudioを有効にします。
      itsLoopAudio.PlayAudio(0.1f);
      // 1秒の遅延を設定します。
      yield return new WaitForSeconds(1);
      // 距離判定に使用するオブジェクトとの距離が61以上になるまで条件分岐を繰り返します。
      while ((itsTarget.position-itsTransform.position).magnitude < 61) {
        // 0.1秒の遅延を設定します。
        yield return new WaitForSeconds(0.1f);
      }
      // プレイヤーシップに付属するLoopAudioを無効にします。
      itsLoopAudio.StopAudio(0.1f);
      // 1秒の遅延を設定します。
      yield return new WaitForSeconds(1);
    }
  }
}
