/*
 * Caches the NPC's motor and dialog, and finds the shared HomeBaseManager by the object name
 * "HomeBaseConsole". Start waits until the console is active. PlayerCollision starts the dialog
 * and returns it so the caller can hand it to the player's log.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NpcController : MonoBehaviour
{
	public static HomeBaseManager itsHomeBaseManager;
	private NpcCharacterMotor itsCharacterMotor;
	private DialogManager itsDialogManager;
	private bool isControllEnable;
	
	#region 主処理
	void Awake()
	{
		itsCharacterMotor = (NpcCharacterMotor)GetComponent(typeof(NpcCharacterMotor));
		itsDialogManager = (DialogManager)GetComponent(typeof(DialogManager));
		isControllEnable = false;
	}
	
	IEnumerator Start()
	{
		// The field is static, so the lookup is done once for all NPCs; Unity's bool test also
		// treats a destroyed manager as missing.
		if (!itsHomeBaseManager) itsHomeBaseManager = (HomeBaseManager)GameObject.Find("HomeBaseConsole").GetComponent(typeof(HomeBaseManager));
		yield return null;
		while(!itsHomeBaseManager.RefConsoleActive()) yield return new WaitForSeconds(0.1f);
		isControllEnable = true;
	}
	
	public DialogManager PlayerCollision(Transform theTransform, int theDirection)
	{
		itsDialogManager.StartDialog(theTransform, theDirection);
		return itsDialogManager;
	}
	#endregion // 主処理
}
