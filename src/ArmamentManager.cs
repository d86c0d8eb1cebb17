/*
 * Creates a temporary armament store, mounts up to thirteen armament slots as children of this
 * object, labels them, and then destroys the store. Slot 0 always takes store item 0. Slots 1 to
 * 12 take store indices from a user preference table and stay empty when the value is zero or
 * less, missing, or not below the store size. OnGUI draws the list only while the console's
 * BattleFieldManager reports the console active. SelectArmament moves the cursor and returns the
 * armament in the selected slot. Both read arrays and references that Start fills in.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ArmamentManager : MonoBehaviour
{
  /// <summary>
  /// Instantiated in Start and destroyed when Start ends; the prefab must carry an
  /// ArmamentStoreManager.
  /// </summary>
  public GameObject itsArmamentStore;	// ArmamentStoreマネージャをセットします。
  /// <summary>
  /// Must carry a BattleFieldManager, used for the active check, and an AudioSource, used for the
  /// selection sound.
  /// </summary>
  public GameObject itsConsole; // BattleFieldマネージャ(コンソール)をセットします。
  public AudioClip itsSelectSoundClip;	// 選択時のサウンドをセットします。
  public float itsSelectSoundVolume;	// 選択時のサウンドのボリュームをセットします。
  public GUIStyle ItsInfoStyle0;	// InfoStyleをセットします。
  public GUIStyle ItsInfoStyle1;	// InfoStyleをセットします。
  
  /// <summary>
  /// Holds the store index for each slot, with 0 marking an empty slot. Slot 0 also holds 0 but is
  /// always equipped. SelectArmament checks this array so that a request for an empty slot keeps
  /// the current selection.
  /// </summary>
  private int[] itsEquippedIndex;	// EquippedIndexの配列を設定します。
  private ArmamentAction[] itsEquippedArmaments;	// 装備配列を設定します。
  private string[] itsArmamentNames;	// Debug表示用の文字列を設定します。
  /// <summary>
  /// Starts at 0, so the always-equipped slot 0 stays selected until SelectArmament picks another
  /// slot.
  /// </summary>
  private int itsArmamentIndex;	// 装備配列の現在の選択位置を設定します。
  private BattleFieldManager  itsBattleFieldManager;	// コンソールの現在値を設定します。
  private AudioSource itsConsoleAudioSource;	// 選択時のサウンド用のオーディオソースを設定します。
  /// <summary>
  /// Set through SetDisplayActive; it controls both the cursor drawing and the selection sound.
  /// </summary>
  private bool isDisplayActive;	// 装備配列の表示をオンオフします。
  private Matrix4x4 itsGuiMatrix;	// 装備配列の行列を設定します。


  //-------------------------------------------------------------------
  public void Awake() {
    // GUIの自動レイアウトを切ります。
    useGUILayout = false;
    // 最初は配列を非表示にします。
    itsArmamentIndex = 0;
    isDisplayActive = false;
  }
  //-------------------------------------------------------------------
  public IEnumerator Start() {
    // 装備ストアーを生成して取得します。
    ArmamentStoreManager anArmamentStore = ((GameObject)Instantiate(itsArmamentStore)).GetComponent(typeof(ArmamentStoreManager)) as ArmamentStoreManager;
    // コンソールを動かせるよう、BattleFieldマネージャを取得します。
    itsBattleFieldManager = itsConsole.GetComponent(typeof(BattleFieldManager)) as BattleFieldManager;
    // コンソールの効果音用にオーディオを取得します。
    itsConsoleAudioSource = itsConsole.audio;
    // GUIの行列を設定します。
    itsGuiMatrix = ScreenManager.GetGuiMatrix (Vector2.zero, 1, 0);
    // 配列インデックスを初期化します。
    itsEquippedIndex = new int[13];
    // 装備変数を初期化します。
    itsEquippedArmaments = new ArmamentAction[13];
    // 防御配列を初期化します。
    itsArmamentNames = new string[13];
    // 1フレームの遅延を設定します。
    yield return null;
    // 防御装置を固定して装備します。
    itsEquippedIndex[0] = 0;
	
	// Item 0 is mounted unconditionally, before the preference table is read.
	GameObject aTempItem = anArmamentStore.GetItem(0);
	GameObject aNewItem;
    // Items in offset mode are raised 2.2 units along this object's up axis; other items spawn at
    // its position.
    if (((ArmamentAction)aTempItem.GetComponent(typeof(ArmamentAction))).GetOffsetMode()) {
         aNewItem = Instantiate(aTempItem, transform.position+transform.up*2.2f, transform.rotation) as GameObject;
    }
    else {
		aNewItem = Instantiate(aTempItem, transform.position, transform.rotation) as GameObject;
    }
    // Parenting makes the armament follow this object.
    aNewItem.transform.parent = transform;
    itsEquippedArmaments[0] = aNewItem.GetComponent(typeof(ArmamentAction)) as ArmamentAction;
    itsEquippedArmaments[0].SetLayer (gameObject.layer);
	// Unlike the other slots, slot 0's label always gets the level suffix, for example "0 :
	// Name_1".
	itsArmamentNames[0] = "0 : " + itsEquippedArmaments[0].GetDisplayName() + "_" + itsEquippedArmaments[0].GetPlayerLevel( );
	
	// HomeBaseのUserPrefsManagerから防御装置の情報を取得します。
    int[] anArmamentIndexTable=UserPrefsManager.GetIntTable("01B00");
    // 残りの機能を動かせるよう、アイテム装備マネージャを取得します。
    for(int i= 1; 13> i; i++) {
      itsEquippedIndex[i] = 0;
      itsEquippedArmaments[i] = null;
      itsArmamentNames[i] = "-";
      // Slot i reads table entry i-1. A table of length 5 fills slots 1 to 5, and slots 6 to 12
      // keep "-". A null table leaves slots 1 to 12 empty.
      if(anArmamentIndexTable!=null&&i<=anArmamentIndexTable.Length) {
        itsEquippedIndex[i] = anArmamentIndexTable[i-1];
        // A value of zero or less leaves the slot at index 0 with the label "-".
        if(0<itsEquippedIndex[i]) {
          // With a store size of 8, a stored index of 8 or more resets the slot to 0, labels it
          // "?", and mounts nothing.
          if(itsEquippedIndex[i]<anArmamentStore.GetSize()) {
          aTempItem=anArmamentStore.GetItem(itsEquippedIndex[i]);
          if(((ArmamentAction)aTempItem.GetComponent(typeof(ArmamentAction))).GetOffsetMode()) {
            // Slots 1 to 12 are also moved 0.01 units back along the forward axis, which slot 0 is
            // not.
            aNewItem=Instantiate(aTempItem, transform.position+transform.up*2.2f+transform.forward*(-0.01f), transform.rotation) as GameObject;
          }
          else {
            aNewItem=Instantiate(aTempItem, transform.position+transform.forward*(-0.01f), transform.rotation) as GameObject;
          }
          aNewItem.transform.parent=transform;
          ArmamentAction anArmamentAction=aNewItem.GetComponent(typeof(ArmamentAction)) as ArmamentAction;
          anArmamentAction.SetLayer (gameObject.layer);
          itsArmamentNames[i] = i.ToString("D")+" : "+anArmamentAction.GetDisplayName();
          // The level suffix is added only for multi-level armaments: max level 1 gives "3 :
          // Name", while max level 3 at player level 2 gives "3 : Name_2".
          if(1<anArmamentAction.GetMaxLevel()) itsArmamentNames[i] += "_"+anArmamentAction.GetPlayerLevel();
          itsEquippedArmaments[i]=anArmamentAction;
        }
        else {
          // インデックスがストアーのサイズを超えていれば何も装備しません。
          itsEquippedIndex[i] = 0;
          itsArmamentNames[i] = "?";
        }
	    }
	}
    } 
    // 一時的に生成したストアーを破棄します。
    Destroy(anArmamentStore.gameObject);
  }
  //---------------------------------------------------------------------
  // コンソールが起動しているとき防御情報を表示します。
  public void OnGUI() {
    // 表記の大きさをリセットします。
    GUI.matrix = itsGuiMatrix;
    // コンソールが起動しているとき防御情報を表示します。
    if(itsBattleFieldManager.RefConsoleActive()) {
      // 防御情報の座標を表示します。
      GUI.BeginGroup(new Rect(610, 310, 180, 180), string.Empty);
      // 防御装置の状態を表示します。
      for(int i= 0; 10> i; i++) {
        // Only the first ten of the thirteen slots get a row, each 18 units tall. The implicit
        // bool of a Unity object skips slots that are empty or destroyed.
        if(itsEquippedArmaments[i]) {
          // Uses style 1 when GetStatus is true and style 0 otherwise; for example, slot 4 is
          // drawn at y = 72 inside the group placed at (610, 310).
          if(itsEquippedArmaments[i].GetStatus()) GUI.Label(new Rect(20, i*18, 160, 18), itsArmamentNames[i], ItsInfoStyle1);
          else GUI.Label(new Rect(20, i*18, 160, 18), itsArmamentNames[i], ItsInfoStyle0);
        }
      }
      // ">"(防御部位の選択カーソル)を表示します。
      if(isDisplayActive&&itsArmamentIndex<10) GUI.Label(new Rect( 5, itsArmamentIndex*18, 15, 18), ">", ItsInfoStyle0);
      // スクリーンの座標の表示を終了します。
      GUI.EndGroup();
    }
  }
  //-------------------------------------------------------------------
  // 選択された防御IDとその状態を返します。
  public ArmamentAction SelectArmament(int theIndex) {
    // 0には防御装置が設定されていないため、0以外のとき防御装置が設定されている場合のみ防御IDを変更します。
    if(theIndex==0 || 0<itsEquippedIndex[theIndex]) {
      // 現在のインデックスと異なる値が設定されているとき現在値を更新します。
      if (theIndex != itsArmamentIndex) {
        // 現在のインデックスと異なる値が設定されている場合選択時の効果音を再生させます。
        if (isDisplayActive) itsConsoleAudioSource.PlayOneShot (itsSelectSoundClip, itsSelectSoundVolume);
        // 防御IDを変更します。
        itsArmamentIndex = theIndex;
      }
    }
    // 選択された防御IDに設定されている防御装置とその状態を返します。
    return itsEquippedArmaments[itsArmamentIndex];
  }
  //-------------------------------------------------------------------
  // コンソールの起動状態を受け取ります。
  public void SetDisplayActive(bool theValue) {
    // The cursor is drawn only while this is true and the selected index is below 10.
    isDisplayActive = theValue;
  }
  //-------------------------------------------------------------------
  // GUIの表記を更新します。
  public void ChangeGuiMatrix(Matrix4x4 theGuiMatrix) {
    // Takes effect on the next OnGUI call, which assigns GUI.matrix every frame.
    itsGuiMatrix = theGuiMatrix;
  }
}
