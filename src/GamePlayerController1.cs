/*
 * Drives the player at the home base from input, and only after Start's delays and HomeBaseManager
 * reports its console active. Each frame, turn and thrust go to PlayerCharacterMotor and select
 * keys pick an enemy area on SortieManager. While PlayerLogManager reports busy, movement is
 * zeroed and select keys go to the log instead. Fire or Break, or an earlier GobackRequest, turns
 * control off, freezes the motor and starts a HomeBaseManager coroutine. Nothing in this class
 * turns control back on.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GamePlayerController1 : MonoBehaviour
{
	public HomeBaseManager itsHomeBaseManager;
	public SortieManager itsSortieManager;
	public GameObject itsDummy;
	/// <summary>
	/// Static, so every instance shares one table; the first Awake builds "Select0" to "Select9" so
	/// Update never builds strings.
	/// </summary>
	private static string[] itsSelectButtonName;
	private PlayerCharacterMotor itsCharacterMotor;
	private PlayerLogManager itsLogManager;
	private bool isControllEnable;
	private bool isGobackRequest;
	
	#region 主処理
	void Awake()
	{
		int i;
		
		if (itsSelectButtonName == null)
		{
			itsSelectButtonName = new string[10];
			for(i = 0; i < 10; ++i) itsSelectButtonName[i] = "Select" + i.ToString("D");
		}

		itsCharacterMotor = GetComponent<PlayerCharacterMotor>();
		itsLogManager = GetComponent<PlayerLogManager>();
		isControllEnable = false;
		isGobackRequest = false;
	}

	IEnumerator Start()
	{
		// Total start-up: 0.35 s, then polling every 0.1 s until the console is active, then 0.5 s
		// more.
		yield return new WaitForSeconds(0.35f);
		
		while(!itsHomeBaseManager.RefConsoleActive()) yield return new WaitForSeconds(0.1f);
		
		yield return new WaitForSeconds(0.5f);

		isControllEnable = true;
	}
	
	void Update()
	{
		int i;
		int seleKeyNum;
		
		if (isControllEnable)
		{
			// Holding Void stops the player and skips every other input for this frame.
			if (Input.GetButton("Void"))
			{
				itsCharacterMotor.SetMoves(0, 0);
				return;
			}

			// 10 means no select key; the loop runs from 9 down to 0, so the lowest index wins,
			// e.g. keys 2 and 5 in one frame give 2.
			seleKeyNum = 10;
			i = 9;
			while (0 <= i)
			{
				if (Input.GetButtonDown(itsSelectButtonName[i]))
				{
					seleKeyNum = i;
				}
				i--;
			}
			
			if (itsLogManager.RefLogBusy())
			{
				itsCharacterMotor.SetMoves(0, 0);

				if (seleKeyNum < 10) itsLogManager.SelectKey(seleKeyNum);
			}
			else
			{
				itsCharacterMotor.SetMoves(Input.GetAxis("Turn"), Input.GetAxis("Thrust"));

				if (seleKeyNum < 10) itsSortieManager.SelectEnemyArea(seleKeyNum);
				
				if (Input.GetButtonDown("Fire"))
				{
					isControllEnable = false;
					
					itsDummy.GetComponent<NpcCharacterMotor>().SetPositionY(0);

					itsCharacterMotor.SetPositionY(-100);
					itsCharacterMotor.Freeze();

					// The flag passed is true only when the player's z is above 1; the same test
					// is used for the exit below.
					itsHomeBaseManager.StartCoroutine(itsHomeBaseManager.GoToBattle((1 < transform.position.z)));
				}
				else if (Input.GetButtonDown("Break") || isGobackRequest)
				{
					isControllEnable = false;

					itsCharacterMotor.SetDirection(2);
					itsCharacterMotor.Freeze();

					itsHomeBaseManager.StartCoroutine(itsHomeBaseManager.ExitToEntrance((1 < transform.position.z)));
				}
			}
		}
	}
	
	public void GobackRequest() { isGobackRequest = true; }
	#endregion // 主処理
}
