/*
 * Keeps a backdrop object snapped to a 102.4-unit grid around this object, and starts or stops the
 * backdrop's audio on request. Each LateUpdate checks X and Y separately. Once this object is more
 * than 51.2 units (half a cell) from the backdrop on an axis, the backdrop jumps to the nearest
 * multiple of 102.4 on that axis. Z never changes.
 */
using UnityEngine;
// プレイヤーの移動に合わせて背景の位置を更新します。
[System.Serializable]
public class BackdropMotor : MonoBehaviour {
  public GameObject itsBackdrop;	// 背景オブジェクトをセットします。
  private Transform itsTransform;	// ゲートオブジェクトのトランスフォームを設定します。
  private Transform itsBackdropTransform;	// ゲームモニタのトランスフォームを設定します。
  private AudioSource itsBackdropAudio;	// ゲームモニタのオーディオを設定します。

  //-------------------------------------------------------------------
  // 表示に関わる処理を始めます。
  public void Awake() {
    // ゲートオブジェクトのトランスフォームを設定します。
    itsTransform = transform;
  }
  //-------------------------------------------------------------------
  public void Start() {
    // ゲームモニタのトランスフォームを設定します。
    itsBackdropTransform = itsBackdrop.transform;
    // The backdrop needs an AudioSource for PlayerArrive and PlayerLeave.
    itsBackdropAudio = itsBackdrop.audio;
  }
  //-------------------------------------------------------------------
  // このオブジェクトが移動した後、ゲームモニタの座標を現在位置の手前に移動させます。
  public void LateUpdate() {
    // プレイヤーのX座標の値が背景の表示が変わるきっかけになる距離を超えた時点で修正します。
    if(!(51.2f>=Mathf.Abs(itsBackdropTransform.position.x-itsTransform.position.x))) {
      // Example: at x = 160 with the backdrop at 0, the gap is 160, so the backdrop moves to
      // Round(1.5625) * 102.4 = 204.8.
      float aPositionX= Mathf.Round(itsTransform.position.x/102.4f)*102.4f;
      // ゲームモニタの座標を設定します。
      Vector3 aPosition= itsBackdropTransform.position;
      // X座標を岩モデルを表示するpositionX位置に設定します。
      itsBackdropTransform.position = new Vector3(aPositionX, aPosition.y, aPosition.z);
    }
    // プレイヤーのY座標の値が背景の表示が変わるきっかけになる距離を超えた時点で修正します。
    if(!(51.2f>=Mathf.Abs(itsBackdropTransform.position.y-itsTransform.position.y))) {
      // Same rounding as for X; Z is kept.
      float aPositionY= Mathf.Round(itsTransform.position.y/102.4f)*102.4f;
      // ゲームモニタの座標を設定します。
      Vector3 aPosition= itsBackdropTransform.position;
      // Y座標を岩モデルを表示するpositionY位置に設定します。
      itsBackdropTransform.position = new Vector3(aPosition.x, aPositionY, aPosition.z);
    }
  }
  //-------------------------------------------------------------------
  // モニタリングの音を流します。
  public void PlayerArrive() {
    itsBackdropAudio.Play();
  }
  //-------------------------------------------------------------------
  // モニタリングの音を止めます。
  public void PlayerLeave() {
    itsBackdropAudio.Stop();
  }
}
