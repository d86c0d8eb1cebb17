/*
 * Runs the hangar operator's talk as a numbered phase machine: it greets the player according to
 * the last sortie result, optionally reports sortie statistics, and then ends. The text comes from
 * static SortieManager fields and from the armament lab's wreck count. DialogManager.GetLine
 * drives each call, and a phase is run once for every step it keeps. Jumps to phase 99999 fall
 * through to the default case, which ends the talk.
 */
using UnityEngine;

/// <summary>
/// ハンガーオペレーター用会話マネージャー
/// </summary>
public class DialogHangarOperator : DialogManager {

  /// <summary>
  /// Read only in the statistics report, for the total wreck count.
  /// </summary>
  public ArmamentLab itsArmamentLab;

  /// <summary>
  /// Scratch value reused by each report step; it holds no state between calls.
  /// </summary>
  public int theReportValue;

  //-- Public Methods --------------------
  public override void DialogScenario(int theKey) {

    // Phases 20, 30 and 40 hold the warnings for a losing streak, and each of them falls into the
    // shared report offer at phase 50.
    switch (itsDialogPhase) {
      case 1:
        if (SortieManager.itsLastBattleResult == 0) {
          itsDialogData = "2出撃の準備は出来てるわよ。";
          itsDialogPhase = 10;
        } else {
          itsDialogData = "2ご苦労さん。";
          // A negative result counts consecutive failures, so only a streak of five or more losses
          // gets a warning. For example, -3 goes straight to phase 50.
          if (SortieManager.itsLastBattleResult < -4) {
            if (SortieManager.itsLongLevel < 2) {
              // A streak as long as the whole sortie history means no sortie has ever succeeded.
              // For example, a result of -5 with 5 total battles and a long level below 2 goes to
              // phase 20.
              if (SortieManager.itsLastBattleResult == -1 * SortieManager.itsTotalBattleCount) {
                itsDialogPhase = 20;
              } else {
                itsDialogPhase = 30;
              }
            } else {
              itsDialogPhase = 40;
            }
          } else {
            itsDialogPhase = 50;
          }
        }
        break;

      case 10:
        itsDialogData = "2取りあえず出撃しないと何も始まらないからね。";
        itsDialogPhase = 99999;
        break;

      case 20:
        // The step is 1 on the first call after the phase changes and grows by one per call while
        // the phase stays. Step 2 shows the second line and moves on to phase 50.
        switch (itsDialogStep) {
          case 1:
            itsDialogData = "2手も足も出ないみたいだけど、大丈夫？";
            break;
          case 2:
            itsDialogData = "2危なくなる前に早めに帰還してね。";
            itsDialogPhase = 50;
            break;
        }
        break;

      case 30:
        switch (itsDialogStep) {
          case 1:
            itsDialogData = "2ちょっと連敗続きみたいね。";
            break;
          case 2:
            itsDialogData = "2慣れないうちは無理しない方がいいわよ";
            itsDialogPhase = 50;
            break;
        }
        break;

      case 40:
        switch (itsDialogStep) {
          case 1:
            itsDialogData = "2ちょっと連敗続きみたいね。";
            break;
          case 2:
            itsDialogData = "2あまり先を急がない方がいいんじゃない。";
            itsDialogPhase = 50;
            break;
        }
        break;

      // Step 2 shows the choice prompt, and the next call reads the player's key in phase 51.
      case 50:
        switch (itsDialogStep) {
          case 1:
            itsDialogData = "2それで、これまでの出撃状況を確認しておく？";
            break;
          case 2:
            itsDialogData = "3０：いいえ。 ／ １：はい。";
            itsDialogPhase = 51;
            break;
        }
        break;

      case 51:
        // Any positive key counts as yes. Zero or a negative key skips the report and goes to the
        // farewell.
        if (0 < theKey) {
          itsDialogData = "1はい。";
          itsDialogPhase = 52;
        } else {
          itsDialogData = "1いいえ。";
          itsDialogPhase = 54;
        }
        break;

      case 52:
        switch (itsDialogStep) {
          case 1:
            itsDialogData = "2現在までの出撃回数は " + SortieManager.itsTotalBattleCount.ToString("D") + " 回。";
            break;
          case 2:
            theReportValue = SortieManager.itsLongLevel;
            // The long level is divided by ten to give the destroyed colony count. For example, 25
            // gives 2, and any value up to 9 gives the not-yet line.
            if (9 < theReportValue) {
              itsDialogData = "2壊滅したコロニーは " + (theReportValue / 10).ToString("D") + " 箇所。";
            } else {
              itsDialogData = "2コロニーはまだ壊滅してないけど。";
            }
            break;
          case 3:
            theReportValue = SortieManager.itsLastBattleResult;
            // The sign gives the outcome and the size gives the streak. For example, 3 reads as
            // three survivals in a row and -4 as four failures in a row.
            if (0 < theReportValue) {
              if (1 < theReportValue) {
                itsDialogData = "2前回の出撃は生還。これで " + theReportValue.ToString("D") + " 回連続ね。";
              } else {
                itsDialogData = "2前回の出撃は生還ね。";
              }
            } else if (theReportValue < -1) {
              itsDialogData = "2前回の出撃は失敗。これで " + (-1 * theReportValue).ToString("D") + " 回連続ね。";
            } else {
              itsDialogData = "2前回の出撃は失敗ね。";
            }
            break;
          case 4:
            theReportValue = itsArmamentLab.RefTotalWreckCount();
            if (0 < theReportValue) {
              itsDialogData = "2回収した残骸は合計 " + theReportValue.ToString("D") + " 個。";
            } else {
              itsDialogData = "2まだ回収した残骸は無し。";
            }
            // Battle area 0 adds one extra line before the farewell.
            if (SortieManager.itsRecentBattleArea == 0) {
              itsDialogPhase = 53;
            } else {
              itsDialogPhase = 54;
            }
            break;
        }
        break;

      case 53:
        itsDialogData = "2演習場は統計の外ですけど。";
        itsDialogPhase = 54;
        break;

      case 54:
        itsDialogData = "2それじゃ、引き続き任務頑張ってね。";
        itsDialogPhase = 99999;
        break;

      // Phase 99999 also lands here. Because the text is empty, GetLine shows its fallback line
      // once, and the following call ends the talk.
      default:
        itsDialogData = string.Empty;
        itsDialogPhase = 0;
        break;
    }
  }

  //-- Public Methods --------------------
  public override void DialogIn() {
    // -2 turns the character toward the direction stored by StartDialog.
    SetDirection(-2);
  }

  //-- Public Methods --------------------
  public override void DialogOut() {
    SetDirection(-1);
  }

  //-- Public Methods --------------------
  public override int GetDialogId() {
    // Id 3 is positive, so this conversation's status table is loaded and saved under its own key.
    return 3;
  }
}
