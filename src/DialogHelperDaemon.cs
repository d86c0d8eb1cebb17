/*
 * Controls a helper NPC that appears only while the weakling helper reports a positive status and
 * offers to apply SetWeakling. Status slot 0 records whether the helper is present and slot 1
 * records whether the offer was already made. Both are saved through DialogManager.
 * WakeupSequence, started from DialogStart, shows or hides the character to match. DialogScenario
 * runs the offer and yes/no choice as phases, and on acceptance the helper vanishes and clears
 * both slots.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 弱体ヘルパー用会話マネージャー
/// </summary>
public class DialogHelperDaemon : DialogManager {

  public WeaklingHelper itsWeaklingHelper;
  public GameObject itsDaemonEffect;

  //-- Unity Events --------------------
  public override void DialogStart() {
    // DialogStart runs after Start has loaded the status table, so the slots read here hold the
    // saved values.
    StartCoroutine(WakeupSequence());
  }

  private IEnumerator WakeupSequence() {
    NpcCharacterMotor theCharacterMotor;

    // A present helper is placed at Y 0 at once and is moved to -100 after the delay if the status
    // has dropped below 1.
    if (0 < GetStatusVector(0)) {
      theCharacterMotor = (NpcCharacterMotor) GetComponent(typeof(NpcCharacterMotor));
      theCharacterMotor.SetPositionY(0);

      yield return new WaitForSeconds(2.1f);

      // On vanishing, both slots are cleared, so the next appearance makes the full offer again.
      if (itsWeaklingHelper.RefWeaklingStatus() < 1) {
        Instantiate(itsDaemonEffect, this.transform.position + new Vector3(0.0f, 0.2f, 0.0f), Quaternion.identity);
        theCharacterMotor.SetPositionY(-100);
        SetPrompt(false);
        SetStatusVector(0, 0);
        SetStatusVector(1, 0);
      }
    } else {
      yield return new WaitForSeconds(2.1f);

      // An absent helper appears with a jump and an effect, and after half a second it raises the
      // prompt and marks itself present.
      if (0 < itsWeaklingHelper.RefWeaklingStatus()) {
        theCharacterMotor = (NpcCharacterMotor) GetComponent(typeof(NpcCharacterMotor));

        theCharacterMotor.SetPositionY(0);
        theCharacterMotor.SetJump(0.5f);
        Instantiate(itsDaemonEffect, this.transform.position + new Vector3(0.0f, 0.2f, -0.1f), Quaternion.identity);

        yield return new WaitForSeconds(0.5f);

        SetPrompt(true);
        SetStatusVector(0, 1);
      }
    }
  }

  //-- Public Methods --------------------
  public override void DialogScenario(int theKey) {

    switch (itsDialogPhase) {
      case 1:
        if (0 < itsWeaklingHelper.RefWeaklingStatus()) {
          // Slot 1 stops the offer from repeating. A second talk goes straight to the choice at
          // phase 4.
          if (GetStatusVector(1) < 1) {
            // The count picks the wording. Below 1 it gives the three-line first offer in phase 2,
            // and otherwise the two-line repeat in phase 3.
            if (itsWeaklingHelper.RefWeaklingCount() < 1) {
              itsDialogData = "2おい、困ってるなら助けてやってもいいぜ。";
              itsDialogPhase = 2;
            } else {
              itsDialogData = "2おい、また助けてやろうか。";
              itsDialogPhase = 3;
            }
            SetStatusVector(1, 1);

          } else {
            itsDialogData = "2どうだ、気は変わったか。";
            itsDialogPhase = 4;
          }
        } else {
          itsDialogData = "2さらば。";
          itsDialogPhase = 99999;
        }
        break;

      case 2:
        switch (itsDialogStep) {
          case 1:
            itsDialogData = "2ちょっとだけ状況を進めて欲しくないか。";
            break;
          case 2:
            itsDialogData = "2代償として軟弱者の看板を背負う事になるが。";
            break;
          case 3:
            itsDialogData = "2さあ、どうする。";
            itsDialogPhase = 4;
            break;
        }
        break;

      case 3:
        switch (itsDialogStep) {
          case 1:
            itsDialogData = "2もう軟弱者の看板は上がってるから、今更気にする事も無いだろう。";
            break;
          case 2:
            itsDialogData = "2さあ、どうする。";
            itsDialogPhase = 4;
            break;
        }
        break;

      case 4:
        itsDialogData = "3０：自力で頑張ります。　／　１：助けて下さい。";
        itsDialogPhase = 5;
        break;

      case 5:
        // Keys below 1 decline. Any positive key accepts.
        if (theKey < 1) {
          itsDialogData = "1自力で頑張ります。";
          itsDialogPhase = 6;
        } else {
          itsDialogData = "1助けて下さい。";
          itsDialogPhase = 7;
        }
        break;

      case 6:
        itsDialogData = "2そうか。";
        itsDialogPhase = 99999;
        break;

      case 7:
        switch (itsDialogStep) {
          case 1:
            itsDialogData = "2では、承った。";
            break;
          case 2:
            itsDialogData = "2さらば。";
            // Acceptance applies SetWeakling, moves the character out of view to Y -100 and clears
            // both slots, as the vanishing path in WakeupSequence does.
            itsWeaklingHelper.SetWeakling();
            Instantiate(itsDaemonEffect, this.transform.position + new Vector3(0.0f, 0.2f, 0.0f), Quaternion.identity);
            ((NpcCharacterMotor) GetComponent(typeof(NpcCharacterMotor))).SetPositionY(-100);
            SetStatusVector(0, 0);
            SetStatusVector(1, 0);
            itsDialogPhase = 99999;
            break;
          case 3:
            itsDialogPhase = 99999;
            break;
        }
        break;

      // Phase 99999 from phases 1, 6 and 7 lands here and ends the talk.
      default:
        itsDialogData = string.Empty;
        itsDialogPhase = 0;
        break;
    }
  }

  //-- Public Methods --------------------
  public override void DialogIn() {
    // -2 faces the talker, and -1 on exit restores the motor's own direction.
    SetDirection(-2);
  }

  //-- Public Methods --------------------
  public override void DialogOut() {
    SetDirection(-1);
  }

  //-- Public Methods --------------------
  public override int GetDialogId() {
    // Id 4 gives this helper its own saved status table. The slots would be null without a
    // positive id.
    return 4;
  }
}
