/*
 * Gives the warehouse keeper a different remark for each of the first four talks and a fixed line
 * after that. Lines are chosen by GetAccessCount(false), which counts talks since Awake and is
 * never saved, so the sequence starts again whenever the component is created again.
 */
using UnityEngine;

/// <summary>
/// 倉庫番用会話マネージャー
/// </summary>
public class DialogWarehouseMan : DialogManager {

  //-- Public Methods --------------------
  public override void DialogScenario(int theKey) {

    switch (itsDialogPhase) {
      case 1:
        // StartDialog has already counted this talk, so the first talk reads 1.
        int myVisitCount = GetAccessCount(false);

        // Talks 1 to 3 add a second line through phases 10, 20 and 30, and talk 4 gives a single
        // line.
        if (myVisitCount == 1) {
          itsDialogData = "2おやおや、こんな所に何の用だい。";
          itsDialogPhase = 10;
        } else if (myVisitCount == 2) {
          itsDialogData = "2上で浚ってきたゴミの中で一寸面白そうな物を分けて放り込んであるだけで、";
          itsDialogPhase = 20;
        } else if (myVisitCount == 3) {
          itsDialogData = "2それにしても、何でこんな物が流れて来るんだろうか。";
          itsDialogPhase = 30;
        } else if (myVisitCount == 4) {
          itsDialogData = "2さて、もう少し片付けたほうが良いかな。";
          itsDialogPhase = 99999;
        } else {
          itsDialogData = "2見てるのは自由だけど、作業の邪魔はしないでね。";
          itsDialogPhase = 99999;
        }
        break;

      case 10:
        itsDialogData = "2ここは只の物置だから、大した物は無いよ。";
        itsDialogPhase = 99999;
        break;

      case 20:
        itsDialogData = "2学術的な価値の無いガラクタばかりだ。";
        itsDialogPhase = 99999;
        break;

      case 30:
        itsDialogData = "2まあ、人間が揚がる事だって有るんだから、これくらいでは驚かないけどね。";
        itsDialogPhase = 99999;
        break;

      // Phase 99999 ends here, so each talk closes after its last line.
      default:
        itsDialogData = string.Empty;
        itsDialogPhase = 0;
        break;
    }
  }

  //-- Public Methods --------------------
  public override void DialogIn() {
    SetDirection(-2);
  }

  //-- Public Methods --------------------
  public override void DialogOut() {
    SetDirection(-1);
  }

  //-- Public Methods --------------------
  public override int GetDialogId() {
    // Id 5 gives this keeper its own saved table, even though the remarks depend only on the
    // unsaved count.
    return 5;
  }
}
