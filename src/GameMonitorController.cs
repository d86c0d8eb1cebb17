/*
 * Follows the player and draws its cockpit panel: life and repair bars, a coordinate readout, and
 * ten wreck slots that can be clicked to drop a held wreck. Each LateUpdate copies life and wreck
 * state from the player's LifeManager and WreckCatcherP and advances a warning state machine.
 * Start refreshes the display strings every 0.1 s. OnGUI stores a clicked slot in itsDropId, and
 * the next Update passes it to DropWreck and resets it to -1.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class GameMonitorController : MonoBehaviour
{

	public GameObject itsTarget;
	public GameObject itsConsole;

	public GUIStyle itsInfoStyleL;
	public GUIStyle itsInfoStyleC;

	public Texture2D itsLifeRedPicture;
	public Texture2D itsLifeGreenPicture;
	public Texture2D itsLifeBluePicture;

	/// <summary>
	/// Indexed by itsLifeStatus - 1 clamped to 0–2, so statuses 0 and 1 share the first picture,
	/// and 3 and 4 share the last.
	/// </summary>
	public Texture2D[] itsLifeStatusPicture = new Texture2D[3];

	public EnemyIconArrey itsEnemyIcons;
	public Texture2D itsEnemyIconArrowPicture;

	public GUIStyle itsWreckButtonStyle;
	public Texture2D itsWreckHoldPicture;
	public Texture2D itsWreckVacantPicture;

	private Transform itsTransform;
	private Transform itsTargetTransform;

	private LifeManager itsLifeManager;
	private bool isLifeActive;
	private float itsLifeRate;
	private float itsRepairRate;
	private int itsLifeStatus;

	private WreckCatcherP itsWreckCatcher;

	private int itsWreckCount;
	private int[] itsWreckId;

	private int itsDropId;

	/// <summary>
	/// Starts true in Awake and is reread from the catcher every LateUpdate. While it is true,
	/// OnGUI draws the slots as plain pictures, so no drop can be requested.
	/// </summary>
	private bool isWreckCatcherBusy;

	private BattleFieldManager itsBattleFieldManager;

	private string itsPositionString;
	private string itsLifeString;
	private string itsRepairString;

	private Matrix4x4 itsGuiMatrix;

	public virtual void Awake()
	{
		//最適化
		itsTransform = transform;


		//最初はHP100%
		itsLifeRate = 1.0f;
		itsRepairRate = 1.0f;
		itsLifeStatus = 0;


		//残骸回収は0個
		itsWreckCount = 0;

		//残骸回収は空
		itsWreckId = new int[10];
		for (int i = 0; i < 10; i++) itsWreckId[i] = 0;

		//投棄対象なし
		itsDropId = -1;

		//残骸受付器はビジー
		isWreckCatcherBusy = true;
	}

	public virtual IEnumerator Start()
	{
		//0.1秒ごとにモニタリング
		itsTargetTransform = itsTarget.transform;

		itsLifeManager = itsTarget.GetComponent<LifeManager>();
		itsWreckCatcher = itsTarget.GetComponent<WreckCatcherP>();

		itsBattleFieldManager = itsConsole.GetComponent<BattleFieldManager>();

		itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);

		// Coordinates are shown times 10 and rounded. For example, position (1.23, -4.5) reads "12
		// , -45" followed by the magnitude, 47, in full-width brackets. Because LateUpdate keeps z
		// at 0, that magnitude is planar.
		for (;;)
		{
			//座標を手前に表示するための文字列
			itsPositionString = (itsTransform.position.x * 10).ToString("F0") + " , "
					  + (itsTransform.position.y * 10).ToString("F0") + "（"
					  + (itsTransform.position.magnitude * 10.0f).ToString("F0") + "）";


			//LifeとRepairを手前に表示するための文字列
			itsLifeString = itsLifeRate.ToString("F2");
			itsRepairString = itsRepairRate.ToString("F2");

			yield return new WaitForSeconds(0.1f);
		}
	}

	public virtual void Update()
	{
		if (0 <= itsDropId)
		{
			//対象のIdを使って残骸を放出
			itsWreckCatcher.DropWreck(itsDropId);

			//放出中はビジー
			isWreckCatcherBusy = true;

			//廃棄対象をクリア
			itsDropId = -1;
		}
	}

	public virtual void LateUpdate()
	{
		// Copying the player's x and y with z set to 0 keeps the monitor on the player.
		if (itsTarget)
		{
			//Playerの手前に表示
			itsTransform.position = itsTargetTransform.position - Vector3.forward * itsTargetTransform.position.z;

			//ターゲットからライフデータを転送
			isLifeActive = itsLifeManager.GetLifeActive();
			itsLifeRate = itsLifeManager.GetLifeRate();
			itsRepairRate = itsLifeManager.GetRepairRate();

			//ターゲットから残骸回収データを転送
			itsWreckCount = itsWreckCatcher.GetWreckCount();
			for (int i = 0; i < 10; i++) itsWreckId[i] = itsWreckCatcher.GetWreckId(i);

			// The warning states below run only while the player's z is under 50. At 50 or more,
			// any raised status sends PlayerLeave and resets to 0.
			isWreckCatcherBusy = itsWreckCatcher.RefBusy();

			//フィールドエリアに居ないとき
			if (itsTargetTransform.position.z < 50)
			{
				//死警報モード
				switch (itsLifeStatus)
				{
				// Status 0 sends PlayerArrive once the player's life becomes active. In status 0
				// or 1, life below 0.1 starts the alarm and moves to status 2.
				case 0:
				case 1:

					//画面に到着
					if (itsLifeStatus == 0 && isLifeActive)
					{
						SendMessage("PlayerArrive");
						itsLifeStatus = 1;
					}

					//変化判定
					if (itsLifeRate < 0.1f)
					{
						//モニタ点滅
						StartCoroutine(AlartSequence());
						itsLifeStatus = 2;
					}

					break;

				// Below 0.05 the status moves to 3, which switches the alarm to its faster beat.
				case 2:

					//レベルダウン判定
					if (itsLifeRate < 0.05f) itsLifeStatus = 3;

					break;

				// Only a life rate of exactly 0 sends PlayerLeave and moves to status 4, which
				// ends the alarm loops.
				case 3:

					//生命が尽きた
					if (itsLifeRate == 0)
					{
						//画面を退場
						SendMessage("PlayerLeave");
						itsLifeStatus = 4;
					}

					break;
				}
			}

			//フィールドエリアに到着済み
			else
			if (0 < itsLifeStatus)
			{
				//画面を退場
				SendMessage("PlayerLeave");
				itsLifeStatus = 0;
			}
		}

		else
		{
			if (isLifeActive) isLifeActive = false;

			//画面を退場
			if (0 < itsLifeStatus)
			{
				SendMessage("PlayerLeave");
				itsLifeStatus = 0;
			}
		}
	}

	public virtual void OnGUI()
	{
		int i;

		//depth
		GUI.depth = 5;

		GUI.matrix = itsGuiMatrix;

		//パネル計器盤表示
		if (itsBattleFieldManager.RefConsoleActive() && isLifeActive)
		{
			//パネルグループ
			GUI.BeginGroup(new Rect(600, 0, 200, 600), "");

			//ライフメータの枠
			GUI.DrawTexture(new Rect(14, 512, 24, 24), itsLifeStatusPicture[Mathf.Clamp(itsLifeStatus - 1, 0, 2)]);

			//ライフメータ赤緑
			GUI.DrawTexture(new Rect(50, 511, 100, 8), itsLifeRedPicture);
			// Widths are the rate times 100, floored, so a rate of 0.456 draws 45 of the 100-pixel
			// red backing.
			GUI.DrawTexture(new Rect(50, 511, Mathf.FloorToInt(itsLifeRate * 100), 8), itsLifeGreenPicture);

			//リペアメータ赤
			GUI.DrawTexture(new Rect(50, 527, 100, 8), itsLifeRedPicture);
			GUI.DrawTexture(new Rect(50, 527, Mathf.FloorToInt(itsRepairRate * 100), 8), itsLifeBluePicture);

			//座標インジケータ
			GUI.Label(new Rect(10, 276, 180, 18), itsPositionString, itsInfoStyleC);

			//状態インジケータ
			GUI.Label(new Rect(160, 507, 30, 18), itsLifeString, itsInfoStyleL);
			GUI.Label(new Rect(160, 523, 30, 18), itsRepairString, itsInfoStyleL);

			//残骸が手持ち
			if (!isWreckCatcherBusy)
			{
			    //残骸ボタン表示
			    for (i = 0; i < 10; i++)
			    {
				// The tooltip carries the slot index as text, so the hovered slot can be recovered
				// after the loop.
				if (0 < itsWreckId[i])
				{
					//ボタンで生成
					if (GUI.Button(new Rect(20 + 16 * (i), 545, 16, 16),
							new GUIContent("", i.ToString("D")),
							itsWreckButtonStyle
						))
					{
						//破棄対象をボタンの番号で指定
						itsDropId = i;
					}
				}
				else
				{	//空の回収
				    GUI.DrawTexture(new Rect(20 + 16 * (i), 545, 16, 16), itsWreckVacantPicture);
				}
			    }

				//マウスオーバー表示
				if ("" != GUI.tooltip)
				{
					//ツールチップから番号を取得
					if ("0" == GUI.tooltip) i = 0; else
					if ("1" == GUI.tooltip) i = 1; else
					if ("2" == GUI.tooltip) i = 2; else
					if ("3" == GUI.tooltip) i = 3; else
					if ("4" == GUI.tooltip) i = 4; else
					if ("5" == GUI.tooltip) i = 5; else
					if ("6" == GUI.tooltip) i = 6; else
					if ("7" == GUI.tooltip) i = 7; else
					if ("8" == GUI.tooltip) i = 8; else
					if ("9" == GUI.tooltip) i = 9; else
					i = -1;

					//アイコンを表示
					if (0 <= i)
					{
						// The arrow steps 16 pixels per slot while the icon steps 12. For slot 3
						// that puts the arrow at x 72 and the icon at x 50.
						GUI.DrawTexture(new Rect(24 + 16 * i, 537, 8, 8), itsEnemyIconArrowPicture);
						GUI.DrawTexture(new Rect(14 + 12 * i, 477, 64, 64), itsEnemyIcons.GetIcon(itsWreckId[i]));
					}
				}
			}
			//残骸出し中
			else
			{
			    for (i = 0; i < 10; i++)
			    {
			    	GUI.DrawTexture(new Rect(20 + 16 * (i), 545, 16, 16), (0 < itsWreckId[i]) ? itsWreckHoldPicture : itsWreckVacantPicture);
			    }
			}

			GUI.EndGroup();
		}
	}

	//警報音の再生
	private IEnumerator AlartSequence()
	{
		// Plays the attached audio every second while the status is below 3, then every half
		// second until status 4. It stops as soon as life becomes inactive.
		AudioSource theAudio;

		theAudio = audio;

		//待機
		yield return new WaitForSeconds(0.1f);

		//危険状態の間
		while (itsLifeStatus < 3 && isLifeActive)
		{
			theAudio.Play();

			yield return new WaitForSeconds(1.0f);
		}

		//瀕死状態の間
		while (itsLifeStatus < 4 && isLifeActive)
		{
			theAudio.Play();

			yield return new WaitForSeconds(0.5f);
		}
	}

	public virtual void ChangeGuiMatrix(Matrix4x4 theGuiMatrix)
	{
		itsGuiMatrix = theGuiMatrix;
	}

	public virtual void Main() {}
}
