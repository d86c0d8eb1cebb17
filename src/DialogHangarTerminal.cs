/*
 * Drives the hangar information terminal, a sub-window with a zoom animation. It shows a menu and
 * opens the mail, equipment or enemy screens. An integer terminal phase links the parts: DialogIn
 * opens the window (1), DialogScenario polls the window controller until it is open (2) or closed
 * (0), and OnGUI closes it (3). OnGUI draws the opening and closing animation from the
 * controller's zoom rate and draws the live menu while the terminal is open. A coroutine polls for
 * mail and raises the prompt marker.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ハンガー情報端末会話クラス
/// </summary>
public class DialogHangarTerminal : DialogManager {

  public SubWindowController itsSubWindowController;

  public MailManager itsMailManager;
  public ArmamentLab itsArmamentLab;
  public EnemyCatalogueManager itsEnemyCatalogue;

  public GUIStyle itsTextStyle;
  public GUIStyle itsDialogButtonStyle;
  public GUIStyle itsCloseButtonStyle;

  public Texture2D itsBlackPicture;
  public Texture2D itsTerminalPicture;

  /// <summary>
  /// Static, so every instance shares this array; DialogStart fills it only while it is still null.
  /// </summary>
  private static string[] itsMenuText;

  private AudioSource itsAudioSource;

  /// <summary>
  /// 0 closed, 1 opening, 2 open, 3 closing.
  /// </summary>
  private int itsTerminalPhase;
  /// <summary>
  /// 0 is the menu and 1 to 3 are the sub-screens opened from it. Only the menu is drawn here.
  /// </summary>
  private int itsContentIndex;

  /// <summary>
  /// Fixed matrix for the fully open window, at zoom rate 1.
  /// </summary>
  private Matrix4x4 itsGuiMatrix;

  //-- Unity Events --------------------
  public virtual void OnGUI() {
    float theZoomRate;

    // Phase 2 draws the interactive window. Phases 1 and 3 draw only the zoom animation, and phase
    // 0 draws nothing.
    switch (itsTerminalPhase) {
      case 2:
        useGUILayout = false;
        GUI.matrix = itsGuiMatrix;

        // The group spans -250..250 by -185..185, so it is centred on the origin that the GUI
        // matrix places.
        GUI.BeginGroup(new Rect(-250, -185, 500, 370), string.Empty);

        switch (itsContentIndex) {
          case 0:
            GUI.DrawTexture(new Rect(0, 0, 500, 370), itsBlackPicture);
            GUI.Label(new Rect(0, 0, 500, 20), itsMenuText[0], itsTextStyle);

            GUI.Label(new Rect(5, 42, 500, 20), itsMenuText[1], itsTextStyle);
            GUI.Label(new Rect(5, 84, 500, 20), itsMenuText[2], itsTextStyle);
            GUI.Label(new Rect(5, 126, 500, 20), itsMenuText[3], itsTextStyle);

            // Each button records which sub-screen is open, so the shared close button can tell
            // which one to close.
            if (GUI.Button(new Rect(9, 339, 96, 32), "mails", itsDialogButtonStyle)) {
              itsContentIndex = 1;
              itsMailManager.OpenDialog();
            }
            if (GUI.Button(new Rect(134, 339, 96, 32), "equipments", itsDialogButtonStyle)) {
              itsContentIndex = 2;
              itsArmamentLab.OpenDialog();
            }
            if (GUI.Button(new Rect(259, 339, 96, 32), "enemies", itsDialogButtonStyle)) {
              itsContentIndex = 3;
              itsEnemyCatalogue.OpenDialog();
            }

            break;
        }

        // The close button steps back one level: from a sub-screen to the menu, and from the menu
        // it closes the terminal.
        if (GUI.Button(new Rect(429, 339, 64, 32), string.Empty, itsCloseButtonStyle)) {
          switch (itsContentIndex) {
            case 1:
              itsMailManager.CloseDialog();
              itsContentIndex = 0;
              break;
            case 2:
              itsArmamentLab.CloseDialog();
              itsContentIndex = 0;
              break;
            case 3:
              itsEnemyCatalogue.CloseDialog();
              itsContentIndex = 0;
              break;
            default:
              itsSubWindowController.CloseWindow();
              // Phase 3 makes DialogScenario wait for CloseTest and lets OnGUI play the shrinking
              // animation.
              itsTerminalPhase = 3;
              break;
          }
        }
        GUI.EndGroup();
        break;

      case 1:
      case 3:
        // Below 0.1 nothing is drawn, so the window is hidden at the start and end of the
        // animation.
        theZoomRate = itsSubWindowController.RefZoomRate();

        if (0.1f < theZoomRate) {
          useGUILayout = false;

          // The vertical anchor slides from 0.344 to 0.375 as the zoom rate grows, so the window
          // rises while it enlarges.
          GUI.matrix = ScreenManager.GetGuiMatrix(new Vector2(0.375f, Mathf.Lerp(0.344f, 0.375f, theZoomRate)), theZoomRate, 0);

          GUI.BeginGroup(new Rect(-250, -185, 500, 370), string.Empty);

          // Below 0.6 only the terminal picture is drawn. From 0.6 the black screen is drawn and
          // text is added in stages.
          if (0.6f <= theZoomRate) {
            GUI.DrawTexture(new Rect(0, 0, 500, 370), itsBlackPicture);

            // Tenths decide which text appears. For example, 0.75 gives 7 and shows only the
            // title, 0.85 gives 8 and shows the whole menu, and 0.6 gives 6 and shows the black
            // screen alone.
            switch (Mathf.FloorToInt(theZoomRate * 10)) {
              case 8:
              case 9:
              case 10:
                GUI.Label(new Rect(5, 42, 500, 20), itsMenuText[1], itsTextStyle);
                GUI.Label(new Rect(5, 84, 500, 20), itsMenuText[2], itsTextStyle);
                GUI.Label(new Rect(5, 126, 500, 20), itsMenuText[3], itsTextStyle);
                GUI.Label(new Rect(0, 0, 500, 20), itsMenuText[0], itsTextStyle);
                break;
              case 7:
                GUI.Label(new Rect(0, 0, 500, 20), itsMenuText[0], itsTextStyle);
                break;
            }
          } else {
            GUI.DrawTexture(new Rect(0, 0, 500, 370), itsTerminalPicture);
          }
          GUI.EndGroup();
        }
        break;
    }
  }

  //-- Public Methods --------------------
  public override void DialogStart() {
    if (itsMenuText == null) {
      itsMenuText = new string[4];
      itsMenuText[0] = "情報端末";
      itsMenuText[1] = "mails : 連絡事項を表示します。";
      itsMenuText[2] = "equipments : 装備の設定をします。";
      itsMenuText[3] = "enemies : 敵機の情報を表示します。";
    }

    // The audio source is cached here because DialogIn plays it each time the terminal opens.
    itsAudioSource = audio;

    itsTerminalPhase = 0;
    itsContentIndex = 0;

    // Computed once at start and reused by every OnGUI call while the terminal is open.
    itsGuiMatrix = ScreenManager.GetGuiMatrix(new Vector2(0.375f, 0.375f), 1, 0);

    // The mail poll starts with the dialog and keeps running for the whole life of the component.
    StartCoroutine(MailTestSequence());
  }

  private IEnumerator MailTestSequence() {
    yield return new WaitForSeconds(2.0f);

    // It checks once a second after a 2 second delay. It only raises the prompt, and SetPrompt
    // saves only when the flag changes.
    while (true) {
      if (itsMailManager.TestMail(true)) {
        SetPrompt(true);
      }
      yield return new WaitForSeconds(1.0f);
    }
  }

  //-- Public Methods --------------------
  public override void DialogScenario(int theKey) {
    switch (itsDialogPhase) {
      case 1:
        // Terminal phases 1 and 3 are polled here, since GetLine calls this method once per line.
        switch (itsTerminalPhase) {
          case 1:
            if (itsSubWindowController.OpenTest()) {
              itsTerminalPhase = 2;
            }
            break;
          case 3:
            if (itsSubWindowController.CloseTest()) {
              itsTerminalPhase = 0;
            }
            break;
        }

        // Dialog phase stays 1 while the terminal is not closed, so each GetLine call repeats this
        // branch and adds one to the step.
        if (0 < itsTerminalPhase) {
          // The step counts repeated calls, so the mouse hint is shown only for the first 299 of
          // them.
          if (itsDialogStep < 300) {
            itsDialogData = "4情報端末にアクセス中です。マウスで操作して下さい。";
          } else {
            itsDialogData = "4情報端末にアクセス中です。";
          }
        } else {
          itsDialogData = string.Empty;
          itsDialogPhase = 0;
        }
        break;
      default:
        // Any phase other than 1 ends the talk at once.
        itsDialogData = "0error";
        itsDialogPhase = 0;
        break;
    }
  }

  /// <summary>
  /// Starts the opening animation. DialogScenario then waits for OpenTest before the menu becomes
  /// clickable.
  /// </summary>
  public override void DialogIn() {
    itsSubWindowController.OpenWindow();

    itsTerminalPhase = 1;

    itsAudioSource.Play();
  }

  //-- Public Methods --------------------
  public override int GetDialogId() {
    // Id 1 is positive, so the prompt flag set by the mail poll is persisted.
    return 1;
  }

  public virtual void ChangeGuiMatrix(Matrix4x4 theGuiMatrix) {
    itsGuiMatrix = ScreenManager.GetGuiMatrix(new Vector2(0.375f, 0.375f), 1, 0);
  }
}
