/*
 * Runs the battle scene's side console and the opening and closing sequences around it. Start
 * stores scene number 2, slides the console image in, fades the field in through the
 * FaderPlaneController, then sets phase 1. ReturnToHome reverses these steps and loads the
 * HomeBase scene. itsPhase is the shared state: Update moves the console only outside phase 1, and
 * OnGUI picks what to draw by phase. RefConsoleActive lets other scripts, such as ArmamentManager,
 * show their panels only in phase 1.
 */
using UnityEngine;
using System.Collections;
// 戦闘情報のコンソールの表示を制御します。
[System.Serializable]
public class BattleFieldManager : MonoBehaviour {
  /// <summary>
  /// Supplies the field name drawn at the bottom of the console.
  /// </summary>
  public EnemyFieldManager itsEnemyFieldManager;	// EnemyFieldManagerをセットします。
  /// <summary>
  /// Must carry a FaderPlaneController; it is looked up only after the console has finished
  /// opening.
  /// </summary>
  public GameObject itsFaderPlane;	// FaderPlaneControllerをセットします。
  /// <summary>
  /// Drawn at (600, 0, 200, 600). While sliding it is offset inside a group, so position 0.5 puts
  /// its left edge at x = 100 within the group.
  /// </summary>
  public Texture2D itsConsolePicture;	// ConsoleのTexture2Dを設定します。
  /// <summary>
  /// Covers the console area behind the sliding image and replaces that image entirely in phase 3.
  /// </summary>
  public Texture2D itsBlackPicture;	// 黒塗りのTexture2Dを設定します。
  /// <summary>
  /// Played once through this object's AudioSource when the position reaches 1, before the fade-in.
  /// </summary>
  public AudioClip itsOpenSoundClip;	// コンソールの起動時のサウンドをセットします。
  public float itsOpenSoundVolume;	// コンソールの起動時のサウンドのボリュームをセットします。
  public GUIStyle itsEntrynameStyle;	// 画面に表示する文字列のスタイルをセットします。
  public GUIStyle itsHelpStyle;	// 操作説明のスタイルをセットします。
  public GUIStyle itsLoadingStyle;	// GUIのStyleをセットします。

  /// <summary>
  /// Assigned only in Start after the console opens. ReturnToHome acts only in phase 1, which Start
  /// sets after this assignment.
  /// </summary>
  private FaderPlaneController itsFaderController;	// 実行中のフェイダー・プレーン・コントローラー。
  /// <summary>
  /// 0 while opening, 1 when active, 2 while fading out and closing, 3 once closed; only
  /// ReturnToHome moves it past 1.
  /// </summary>
  private int itsPhase;	// 起動か収納かどうかを設定します。
  /// <summary>
  /// Ranges from 0, hidden off to the right, to 1, fully in view; Update clamps it to that range.
  /// </summary>
  private float itsConsolePosition;	// コンソールの現在のーションを設定します。
  /// <summary>
  /// In position units per second: 2 opens the console in about half a second, -2 closes it, and 0
  /// holds it still.
  /// </summary>
  private float itsConsoleSpeed;	// コンソールの稼動速度を設定します。
  private string itsEntryname;	// Entry名を入れる文字列を設定します。
  private string itsFieldName;	// Field名を入れる文字列を設定します。
  /// <summary>
  /// Turned on for ten seconds after the fade-in, and only in meddler mode.
  /// </summary>
  private bool isHelpEnable;	// GUIの操作説明を表示させるかを設定します。
  /// <summary>
  /// Assigned in Start and by ChangeGuiMatrix, and applied at the start of every OnGUI.
  /// </summary>
  private Matrix4x4 itsGuiMatrix;	// 表記の行列を設定します。

  //-------------------------------------------------------------------
  // 起動に関する変数を初期化します。
  public void Awake() {
    // Warmup all shaders for this architecture.
    Shader.WarmupAllShaders();
    // コンソールのディフォルトの状態を設定します。
    itsPhase = 0;
    // コンソールの画像のデフォルトの座標を始点に設定します。
    itsConsolePosition = 0;
    // コンソールの稼動速度を初期化します。
    itsConsoleSpeed = 0;
    // GUIの操作説明を表示させません。
    isHelpEnable = false;
  }
  //-------------------------------------------------------------------
  public IEnumerator Start() {
    // 現在のシーン番号を保存します。
    UserPrefsManager.SetIntEntry("Scene", 2);
    // Saves immediately, so the scene number is stored before any of the delays that follow.
    UserPrefsManager.SaveEntries( );
    // Entryの名称を取得します。
    itsEntryname = UserPrefsManager.GetStringEntry ("EntryName", "?");
    // フィールドネームを取得します。
    itsFieldName = itsEnemyFieldManager.RefFieldName();
    // 表記の行列を設定します。
    itsGuiMatrix = ScreenManager.GetGuiMatrix (Vector2.zero, 1, 0);
    // 0.1秒の遅延を開始します。
    yield return new WaitForSeconds (0.1f);
    // コンソールの稼動速度を表示の為に正の値に設定します。
    itsConsoleSpeed = 2;
    // コンソールが開ききるまで条件分岐を繰り返します。
    while(itsConsolePosition<1) {
      // 0.1秒の遅延を設定します。
      yield return new WaitForSeconds (0.1f);
    }
    // コンソールの起動時の効果音を鳴らします。
    audio.PlayOneShot (itsOpenSoundClip, itsOpenSoundVolume);
    // 稼動中のフェイダー・プレーン・コントローラーを取得します。
    itsFaderController = itsFaderPlane.GetComponent<FaderPlaneController>();
    // フェードインに移行するよう、稼動中のフェイダー・プレーン・コントローラーに命令を出します。
    itsFaderController.FadeIn();
    // フェードインが終わるまで条件分岐を繰り返します。
    while(itsFaderController.GetPhase()!=2) {
      // 0.1秒の遅延を設定します。
      yield return new WaitForSeconds(0.1f);
    }
    // コンソールが起動していれば、フェーズの値を1に設定します。
    itsPhase = 1;
    // メドラーモードのとき処理を分岐します。
    if(PlayerSettingManager.isMeddlerMode) {
      // GUIの操作説明を表示させるよう、操作説明の表記のスイッチをONに設定します。
      isHelpEnable = true;
      // 10秒の遅延を設定します。
      yield return new WaitForSeconds(10);
      // GUIの操作説明を表示させません。
      isHelpEnable = false;
    }
  }
  //-------------------------------------------------------------------
  // 毎フレーム、メインループで処理します。
  public void Update() {
    // コンソールが移行しているフェーズでないとき、実行中のコンソールの値で処理します。
    if(itsPhase != 1) {
      // 設定されたコンソールの稼動速度に応じてコンソールの表示位置を修正します。
      if(itsConsoleSpeed < 0) {
        // 収納中のときpositionの値を設定します。
        itsConsolePosition = Mathf.Max(itsConsolePosition+itsConsoleSpeed*Time.deltaTime, 0);
      }
      else {
        // 起動中のときpositionの値を設定します。
        itsConsolePosition = Mathf.Min(itsConsolePosition+itsConsoleSpeed*Time.deltaTime, 1);
      }
    }
  }
  //-------------------------------------------------------------------
  // 基地側のGUIの上にコンソールを起動させます。
  public void OnGUI() {
    // GUIの自動レイアウトを切ります。
    useGUILayout = false;
    // 基地側よりコンソール側を最前に表示させます。
    GUI.depth = 9;
    // 表記の大きさをリセットします。
    GUI.matrix = itsGuiMatrix;
    // コンソールが起動しているとき表記する要素を表示します。
    if(itsPhase==1) {
      // コンソールの背景を画面最前面に表示させます。
      GUI.DrawTexture(new Rect(600, 0, 200, 600), itsConsolePicture);
      // Field名の文字列を表示します。
      GUI.Label(new Rect(610, 574, 180, 18), itsFieldName, itsEntrynameStyle);
      // 操作説明の表記を行います。
      if(isHelpEnable) {
        // Each help line sits 21 units below the previous one, starting at y = 450 in GUI matrix
        // coordinates.
        GUI.Label(new Rect(80, 450, 440, 20), "上矢印キーで加速、下矢印キーで減速します。", itsHelpStyle);
        GUI.Label(new Rect(80, 471, 440, 20), "左右の矢印キーで旋回します。", itsHelpStyle);
        GUI.Label(new Rect(80, 492, 440, 20), "数字キーで装備を選択し、空白キーで操作します。", itsHelpStyle);
        GUI.Label(new Rect(80, 513, 440, 20), "[esc]キーで基地に戻ります。", itsHelpStyle);
        GUI.Label(new Rect(80, 534, 440, 20), "[Ｈ]キーで右側のパネルの説明を表示します。", itsHelpStyle);
      }
    }
    // フィールドがフェードアウト中のとき表記する要素を表示します。
    else if(itsPhase==3) {
      // 背景を黒画面に変更して表示させます。
      GUI.DrawTexture(new Rect(600, 0, 200, 600), itsBlackPicture);
      // 「Loading」の文字列を表示します。
      GUI.Label(new Rect(5, 5, 100, 20), "> Loading Scene.", itsLoadingStyle);
    }
    // コンソールの起動が始まる直前から終了直後まで起動するGroup
    else {
      // コンソールの表示範囲のGroupを開始します。
      GUI.BeginGroup(new Rect(600, 0, 200, 600), string.Empty);
        // 黒のピクチャを左から200の範囲で表示させます。
        GUI.DrawTexture(new Rect(0, 0, 200, 600), itsBlackPicture);
        // コンソールの画像の表示座標を200の範囲で設定し直し、表示を開始します。
        GUI.DrawTexture(new Rect(Mathf.FloorToInt(200-200*itsConsolePosition), 0, 200, 600), itsConsolePicture);
      // Groupを終了します。
      GUI.EndGroup();
    }
  }
  //-------------------------------------------------------------------
  // ホームベースに戻ります。
  public IEnumerator ReturnToHome(bool theStatus) {
    // コンソールが移行してなくて起動のフェーズを終了しているとき、メッセージを与え、戻ることを許可します。
    if(itsPhase==1) {
      // フェーズ値を2に変更します。
      itsPhase = 2;
      // 遅延させることで、ミッションクリアとゲームオーバー時の違いを表現
      yield return new WaitForSeconds(theStatus?0.5f:5);
      // 稼動中のフェイダー・プレーン・コントローラーにフェードアウトを指示します。
      itsFaderController.FadeOut();
      // フェードアウトが終わってフェイダー・プレーン・コントローラーのフェーズ値が0になるまで条件分岐を繰り返します。
      while(itsFaderController.GetPhase()!=0) {
        // 0.1秒の遅延を設定します。
        yield return new WaitForSeconds(0.1f);
      }
      // コンソールの稼動速度を収納の為に負の値に設定します。
      itsConsoleSpeed = -2;
      // コンソールがディフォルトの状態に戻れるまで条件分岐を繰り返します。
      while(0<itsConsolePosition) {
        // 0.1秒の遅延を設定します。
        yield return new WaitForSeconds(0.1f);
      }
      // フィールドモードを終了するようフェーズを3に変更します。
      itsPhase = 3;
      // 1フレームの遅延を設定します。
      yield return null;
      // 現在のスコアボードの状態を見て
      if(UserPrefsManager.GetStringEntry("00C00", "0")=="2") {
        //状態を変更する
        UserPrefsManager.SetStringEntry("00C00", theStatus?"3":"4");
      }
      // ホームベースのシーンに戻ります。
      Application.LoadLevel ("HomeBase");
    }
  }
  //-------------------------------------------------------------------
  // コンソールの起動状態を受け取ります。
  public bool RefConsoleActive() {
    // Also false while opening and closing, so panels that check it disappear as soon as
    // ReturnToHome starts.
    return itsPhase==1?true:false;
  }
  //-------------------------------------------------------------------
  // 表記の行列を設定します。
  public void ChangeGuiMatrix(Matrix4x4 theGuiMatrix) {
    // Takes effect on the next OnGUI call, which assigns GUI.matrix every frame.
    itsGuiMatrix = theGuiMatrix;
  }
}
