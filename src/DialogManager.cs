/*
 * Base class for NPC conversations: it runs the line-by-line dialog loop, turns the character
 * toward the talker, shows a prompt marker and keeps a small per-dialog integer table in user
 * prefs. A caller begins with StartDialog, then calls GetLine once per displayed line. Each
 * GetLine call runs the subclass's DialogScenario for the current phase and advances the step.
 * Once the phase reaches 0 the table is saved and the component waits for the talker to walk away
 * before calling DialogOut.
 */
using UnityEngine;

/// <summary>
/// 会話マネージャー
/// </summary>
public class DialogManager : MonoBehaviour {

  public GameObject itsPromptPlane;

  private Transform itsTransform;
  private Transform itsTargetTransform;

  /// <summary>
  /// Facing stored at StartDialog for use by SetDirection(-2).
  /// </summary>
  private int itsTargetDirection;

  /// <summary>
  /// Set when a talk has ended and is cleared in Update once the talker moves more than 1.2 units
  /// away.
  /// </summary>
  private bool isTargetHold;

  private GameObject itsPromptInstance;

  /// <summary>
  /// Layout: [0] total access count, [1] prompt flag, [2..9] subclass slots, reached through
  /// Get/SetStatusVector with index 0..7.
  /// </summary>
  private int[] itsStatusVector;
  /// <summary>
  /// Counted from Awake and never saved, unlike itsTotalAccess, which is stored in slot 0.
  /// </summary>
  private int itsAccessCount;
  private int itsTotalAccess;
  private bool itsPromptFlag;

  protected NpcCharacterMotor itsCharacterMotor;

  /// <summary>
  /// Set by DialogScenario. GetLine replaces an empty value with "0--" while a talk is running.
  /// </summary>
  protected string itsDialogData;
  protected int itsDialogPhase;
  protected int itsDialogStep;
  protected int itsDialogCount;

  //-- Unity Events --------------------
  public virtual void Awake() {
    itsCharacterMotor = (NpcCharacterMotor) GetComponent(typeof(NpcCharacterMotor));

    itsTransform = transform;

    itsTargetDirection = 0;
    isTargetHold = false;

    itsPromptInstance = null;

    itsDialogData = string.Empty;
    itsDialogPhase = 0;
    itsDialogStep = 0;
    itsDialogCount = 0;

    itsStatusVector = null;
    itsAccessCount = 0;
    itsTotalAccess = 0;
    itsPromptFlag = false;
  }

  //-- Unity Events --------------------
  public virtual void Start() {
    // The table is loaded before DialogStart, so subclasses can read their saved slots there.
    LoadStatusVector();

    DialogStart();
  }

  //-- Unity Events --------------------
  public virtual void Update() {
    // DialogOut and the reset of itsDialogCount wait until the talker has left.
    if (isTargetHold) {
      if (1.2f < GetTargetDirection().magnitude) {
        DialogOut();
        isTargetHold = false;
        itsDialogCount = 0;
      }
    }

    // The marker is spawned 1.7 units above the NPC and parented to it, so it follows the
    // character. Clearing the flag destroys the marker on a later frame.
    if (itsPromptFlag) {
      if (!itsPromptInstance) {
        if (itsPromptPlane) {
          itsPromptInstance = (GameObject) Instantiate(itsPromptPlane, itsTransform.position + Vector3.up * 1.7f, itsPromptPlane.transform.rotation);
          itsPromptInstance.transform.parent = itsTransform;
        } else {
          // Without a prefab the flag is dropped so the spawn is not retried every frame. This
          // change is not saved here.
          itsPromptFlag = false;
        }
      }
    } else {
      if (itsPromptInstance) {
        Destroy(itsPromptInstance);
      }
    }
  }

  //-- Virtual Methods --------------------
  public virtual Vector3 GetTargetDirection() {
    return itsTargetTransform.position - itsTransform.position;
  }

  //-- Public Methods --------------------
  public virtual void StartDialog(Transform theTransform, int theDirection) {
    itsTargetTransform = theTransform;
    // Reverses the talker's direction on a four-way scale. For example, 1 gives 3, and 3 gives
    // Repeat(5, 4) = 1.
    itsTargetDirection = (int) Mathf.Repeat(theDirection + 2, 4.0f);
    isTargetHold = false;

    // Phase 1 and step 1 are where every subclass scenario begins.
    itsDialogPhase = 1;
    itsDialogStep = 1;
    itsDialogCount++;

    itsAccessCount++;
    itsTotalAccess++;
    // Talking clears the prompt marker. It is saved on the next save.
    itsPromptFlag = false;

    DialogIn();
  }


  /// <summary>
  /// ダイアログを実施し、キャラクターの表示テキストを返す。
  /// </summary>
  public virtual string GetLine(int theKey) {
    // The phase at entry is kept so that the step can be reset when the scenario changes phase.
    int myStartPhase = itsDialogPhase;

    if (0 < itsDialogPhase) {
      DialogScenario(theKey);

      // An empty line during a running talk becomes "0--", so a non-empty string is returned until
      // the talk ends.
      if (itsDialogData.Length < 1) {
        itsDialogData = "0--";
      }
      // For example, a phase that stays at 20 gives steps 1, 2, 3, and a switch to 50 starts that
      // phase at step 1.
      itsDialogStep = (itsDialogPhase != myStartPhase) ? 1 : itsDialogStep + 1;
    } else {
      itsDialogData = string.Empty;
      // An empty return marks the end of the talk. The table is saved and Update starts checking
      // the talker's distance.
      SaveStatusVector();
      isTargetHold = true;
    }
    return itsDialogData;
  }

  //-- Public Methods --------------------
  public virtual void SetDirection(int theDirection) {
    // -1 resets the motor's direction, other negatives face the stored talker direction, and 0 or
    // more is passed on as is. Nothing happens without a motor.
    if (itsCharacterMotor) {
      if (theDirection < 0) {
        if (theDirection == -1) {
          itsCharacterMotor.ResetDirection();
        } else {
          itsCharacterMotor.SetDirection(itsTargetDirection);
        }
      } else {
        itsCharacterMotor.SetDirection(theDirection);
      }
    }
  }

  /// <summary>
  /// 会話の生成イベント記述
  /// </summary>
  public virtual void DialogStart() {}
  /// <summary>
  /// 会話シナリオの記述
  /// </summary>
  public virtual void DialogScenario(int theKey) {
    // The default scenario ends any talk on its first line.
    itsDialogData = string.Empty;
    itsDialogPhase = 0;
  }
  /// <summary>
  /// Start Conversation Event.
  /// </summary>
  public virtual void DialogIn() {}
  /// <summary>
  /// End Conversation Event.
  /// </summary>
  public virtual void DialogOut() {}

  /// <summary>
  /// 会話シナリオの番号を返す。
  /// </summary>
  public virtual int GetDialogId() {
    return 0;
  }

  private string MakePrefsKey() {
    // The id is padded to two digits. For example, id 4 gives "05A04".
    return "05A" + GetDialogId().ToString("D2");
  }

  private void LoadStatusVector() {
    int i;

    // With id 0 the table stays null, so only subclasses with a positive id may use the status
    // slots.
    if (0 < GetDialogId()) {
      itsStatusVector = UserPrefsManager.GetIntTable(MakePrefsKey());

      if (itsStatusVector != null) {
        itsTotalAccess = itsStatusVector[0];
        itsPromptFlag = (0 < itsStatusVector[1]) ? true : false;
      } else {
        // With no saved table, a new one starts from the current counters and zeroed slots. It is
        // not written until the next save.
        itsStatusVector = new int[10];

        itsStatusVector[0] = itsTotalAccess;
        itsStatusVector[1] = (itsPromptFlag) ? 1 : 0;

        for (i = 2; i < 10; i++) {
          itsStatusVector[i] = 0;
        }
      }
    }
  }

  private void SaveStatusVector() {
    if (0 < GetDialogId()) {
      itsStatusVector[0] = itsTotalAccess;
      itsStatusVector[1] = (itsPromptFlag) ? 1 : 0;
      UserPrefsManager.SetIntTable(MakePrefsKey(), itsStatusVector);
    }
  }

  /// <summary>
  /// 保存領域から値を取得
  /// </summary>
  public virtual int GetStatusVector(int theIndex) {
    // The +2 skips the two reserved entries. For example, index 1 reads entry 3.
    return itsStatusVector[theIndex + 2];
  }

  /// <summary>
  /// 保存領域に値を設定
  /// </summary>
  public virtual void SetStatusVector(int theIndex, int theValue) {
    itsStatusVector[theIndex + 2] = theValue;
    SaveStatusVector();
  }

  /// <summary>
  /// 会話の回数を返す。
  /// </summary>
  public virtual int GetAccessCount(bool isTotalCount) {
    return (isTotalCount) ? itsTotalAccess : itsAccessCount;
  }

  public virtual void SetPrompt(bool theValue) {
    // Saves only on change, so repeated calls, such as those from the terminal's mail poll, cause
    // no extra writes.
    if (theValue != itsPromptFlag) {
      itsPromptFlag = theValue;
      SaveStatusVector();
    }
  }
}
