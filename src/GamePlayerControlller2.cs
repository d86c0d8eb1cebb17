/*
 * Drives the player ship from input after a startup sequence, and shows short-lived HUD messages.
 * Start waits for the console's BattleFieldManager to report active and for the entry portal to
 * open and disappear. It then tries armament slots 10, 11 and 12 in turn: each slot whose id is
 * not 26 gets a queued one-shot trigger and a HUD line, and then slot 0 is reselected. Update
 * passes input to ThrustMotor and the selected ArmamentAction only while isControllEnable is set;
 * otherwise it zeroes motion and spends the queued trigger. LifeGone or PortalClosed record
 * itsEndStatus and ask BattleFieldManager to return home, and OnDestroy makes that request itself
 * if neither ran.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class GamePlayerControlller2 : MonoBehaviour
{
	public GameObject itsConsole;
	public AudioClip itsReadySoundClip;
	public float itsReadySoundVolume;
	public GUIStyle itsHudStyle;
	
	private ThrustMotor itsThrustMotor;
	private ArmamentManager itsArmamentManager;
	private ArmamentAction itsArmamentAction;
	private EntryPortalController itsEntryPortal;
	private ReturnPortalController itsReturnPortal;
	private BattleFieldManager itsBattleFieldManager;
	/// <summary>
	/// Static, so the names "Select0" to "Select9" are built once in Awake and shared by every
	/// instance; index k is also the slot passed to SelectArmament.
	/// </summary>
	private static string[] itsSelectButtonName;
	/// <summary>
	/// A five-slot ring of HUD messages: itsHudLimit holds the Time.time at which each slot
	/// expires, and itsHudCurrent is the newest slot. It starts at 4 so the first SetHudString
	/// writes slot 0.
	/// </summary>
	private string[] itsHudString;
	private float[] itsHudLimit;
	private int itsHudCurrent;
	private bool itsAutoFireFlag;
	/// <summary>
	/// Stays 0 until PortalClosed sets 1 or LifeGone sets 2; OnDestroy treats anything below 1 as
	/// an unexpected end.
	/// </summary>
	private int itsEndStatus;
	private bool isControllEnable;
	private Matrix4x4 itsGuiMatrix;
		
	public virtual void Awake ()
	{
		int i;
		if (itsSelectButtonName == null) {
			itsSelectButtonName = new string [10];
			for (i = 0; i < 10; i = checked(i + 1)) {
				itsSelectButtonName [i] = "Select" + i.ToString ("D");
			}
		}
		itsThrustMotor = GetComponent (typeof(ThrustMotor)) as ThrustMotor;
		itsArmamentManager = GetComponent (typeof(ArmamentManager)) as ArmamentManager;
		itsHudString = new string[5];
		itsHudString [0] = string.Empty;
		itsHudString [1] = string.Empty;
		itsHudString [2] = string.Empty;
		itsHudString [3] = string.Empty;
		itsHudString [4] = string.Empty;
		itsHudLimit = new float[5];
		itsHudLimit [0] = 0;
		itsHudLimit [1] = 0;
		itsHudLimit [2] = 0;
		itsHudLimit [3] = 0;
		itsHudLimit [4] = 0;
		itsHudCurrent = 4;
		itsAutoFireFlag = false;
		itsEndStatus = 0;
		isControllEnable = false;
	}

	public virtual IEnumerator Start ()
	{
		itsEntryPortal = this.transform.Find ("EntryPortal").GetComponent (typeof(EntryPortalController)) as EntryPortalController;
		itsReturnPortal = this.transform.Find ("ReturnPortal").GetComponent (typeof(ReturnPortalController)) as ReturnPortalController;
		itsBattleFieldManager = itsConsole.GetComponent (typeof(BattleFieldManager)) as BattleFieldManager;
		itsGuiMatrix = ScreenManager.GetGuiMatrix (Vector2.zero, 1, 0);
		yield return new WaitForSeconds (0.5f);
		while (!itsBattleFieldManager.RefConsoleActive()) {
			yield return null;
		}
		yield return itsEntryPortal.StartCoroutine_Auto (itsEntryPortal.OpenPortal ());
		// A destroyed UnityEngine.Object tests false, so this waits until the entry portal object
		// itself is gone.
		while (itsEntryPortal) {
			yield return null;
		}
		itsArmamentAction = itsArmamentManager.SelectArmament (0);
		yield return null;
		itsArmamentAction = itsArmamentManager.SelectArmament (10);
		// With a maximum level above 1 the text carries the level, e.g. "Start Laser_2"; otherwise
		// it is just the name.
		if (itsArmamentAction.GetArmamentId () != 26) {
			itsAutoFireFlag = true;
			if (1 < itsArmamentAction.GetMaxLevel ()) {
				SetHudString ("Start " + itsArmamentAction.GetDisplayName () + "_" + itsArmamentAction.GetPlayerLevel ());
			}else{
				SetHudString ("Start " + itsArmamentAction.GetDisplayName ());
			}
			// While control is disabled, Update sees itsAutoFireFlag, sets the trigger for one
			// frame and clears the flag. The 0.1 s wait gives it time to do so before slot 0 is
			// selected again.
			yield return new WaitForSeconds (0.1f);
			itsArmamentAction = itsArmamentManager.SelectArmament (0);
			yield return null;
		}
		itsArmamentAction = itsArmamentManager.SelectArmament (11);
		if (itsArmamentAction.GetArmamentId () != 26) {
			itsAutoFireFlag = true;
			if (1 < itsArmamentAction.GetMaxLevel ()) {
				SetHudString ("Start " + itsArmamentAction.GetDisplayName () + "_" + itsArmamentAction.GetPlayerLevel ());
			}else{
				SetHudString ("Start " + itsArmamentAction.GetDisplayName ());
			}
			yield return new WaitForSeconds (0.1f);
			itsArmamentAction = itsArmamentManager.SelectArmament (0);
			yield return null;
		}
		itsArmamentAction = itsArmamentManager.SelectArmament (12);
		if (itsArmamentAction.GetArmamentId () != 26) {
			itsAutoFireFlag = true;
			if (1 < itsArmamentAction.GetMaxLevel ()) {
				SetHudString ("Start " + itsArmamentAction.GetDisplayName () + "_" + itsArmamentAction.GetPlayerLevel ());
			} else {
				SetHudString ("Start " + itsArmamentAction.GetDisplayName ());
			}
			yield return new WaitForSeconds (0.1f);
			itsArmamentAction = itsArmamentManager.SelectArmament (0);
			yield return null;
		}
		itsArmamentManager.SetDisplayActive(true);
		// Update accepts input only from here on; before this every frame takes the disabled
		// branch.
		isControllEnable = true;
		AudioSource.PlayClipAtPoint(itsReadySoundClip, transform.position, itsReadySoundVolume);
		SetHudString ("Ready");
	}

	public virtual void Update ()
	{
		int k;
		int aSelectIndex;
		if (isControllEnable) {
			// Holding "Void" zeroes motion and releases the trigger, and also suppresses slot
			// selection and "Break" for that frame.
			if (Input.GetButton ("Void")) {
				if (itsThrustMotor) {
					itsThrustMotor.SetThrust (0);
					itsThrustMotor.SetRotate (0);
				}
				if (itsArmamentAction) {
					itsArmamentAction.SetTrigger (false);
				}
			}else{
				if (itsThrustMotor) {
					itsThrustMotor.SetThrust (Input.GetAxis ("Thrust"));
					itsThrustMotor.SetRotate (Input.GetAxis ("Turn"));
				}
				if (itsArmamentAction) {
					itsArmamentAction.SetTrigger (Input.GetButton ("Fire"));
				}
				aSelectIndex = 10;
				// Counting down means the lowest pressed index wins. For example, Select7 and
				// Select3 pressed in the same frame give 3; 10 means no selection.
				for (k = 9; 0 <= k; k = checked(k - 1)) {
					if (Input.GetButtonDown (itsSelectButtonName [k])) {
						aSelectIndex = k;
					}
				}
				if (aSelectIndex < 10) {
					// The trigger is released on the current action before it is replaced, so the
					// old armament does not keep the trigger state from "Fire".
					itsArmamentAction.SetTrigger (false);
					itsArmamentAction = itsArmamentManager.SelectArmament (aSelectIndex);
				}
				if (Input.GetButtonDown ("Break")) {
					// Control is disabled and "LeaveForHome" broadcast only when the return portal
					// reports that it opened.
					if (itsReturnPortal.OpenPortal ()) {
						isControllEnable = false;
						BroadcastMessage ("LeaveForHome", SendMessageOptions.DontRequireReceiver);
					}
				}	
			}		
		}else{
			if (itsThrustMotor) {
				itsThrustMotor.SetThrust (0);
				itsThrustMotor.SetRotate (0);
			}
			if (itsArmamentAction) {
				if (itsAutoFireFlag) {
					itsArmamentAction.SetTrigger (true);
					itsAutoFireFlag=false;
				}else{
					itsArmamentAction.SetTrigger (false);
				}
			}
		}
	}
	
	public virtual void OnGUI ()
	{
		int i;
		int aSlot;
		// Messages get limits that never decrease, so once the newest one has expired all older
		// ones have too, and nothing is drawn.
		if (Time.time < itsHudLimit [itsHudCurrent]) {
			GUI.depth = 5;
			GUI.matrix = itsGuiMatrix;
			for (i = 0; i < 5; i = checked(i + 1)) {
				// Walks backward from the newest slot; with itsHudCurrent 1 and i 2, Repeat(4, 5)
				// gives slot 4. The newest line sits at y 330 and each older one 20 pixels lower.
				aSlot = checked((int)Mathf.Repeat (itsHudCurrent - i + 5, 5f));
				if (Time.time < itsHudLimit [aSlot]) {
					GUI.Label (new Rect (200, checked(330+i*20), 200, 20), itsHudString [aSlot], itsHudStyle);
				}
			}
		}
	}
	
	public virtual void OnDestroy ()
	{
		// Being destroyed without PortalClosed or LifeGone is handled like a loss:
		// ReturnToHome(false) is requested, and in the editor the status is logged.
		if (itsEndStatus < 1) {
			if (Application.isEditor) {
				print ("Illegal EndStatus " + itsEndStatus.ToString ());
			}
			if (itsBattleFieldManager) {
				itsBattleFieldManager.StartCoroutine_Auto (itsBattleFieldManager.ReturnToHome (false));
			}
		}
	}
	
	private void SetHudString (string theHudString)
	{
		// Advances the ring from 4 back to 0, overwriting the oldest message; each message lasts 3
		// seconds.
		if (itsHudCurrent >= 4) {
			itsHudCurrent = 0;
		}else{
			itsHudCurrent = checked(itsHudCurrent + 1);
		}
		itsHudString [itsHudCurrent] = theHudString;
		itsHudLimit [itsHudCurrent] = Time.time + 3;
	}

	public virtual void LifeEnding ()
	{
		StartCoroutine_Auto (LifeEndingSequence ());
	}
	
	/// <summary>
	/// Control is disabled one frame later; from then on Update zeroes thrust and rotation.
	/// </summary>
	private IEnumerator LifeEndingSequence ()
	{
		yield return null;
		isControllEnable = false;
	}

	public virtual void LifeGone ()
	{
		itsEndStatus = 2;
		itsBattleFieldManager.StartCoroutine_Auto (itsBattleFieldManager.ReturnToHome (false));
	}

	public virtual void PortalClosed ()
	{
		itsEndStatus = 1;
		// Needs a WreckCatcherP on the same object; its booty is saved before the return home with
		// true.
		GetComponent<WreckCatcherP>().SaveBooty();
		itsBattleFieldManager.StartCoroutine_Auto (itsBattleFieldManager.ReturnToHome (true));
	}

	/// <summary>
	/// Replaces the matrix that OnGUI applies to the HUD labels.
	/// </summary>
	public virtual void ChangeGuiMatrix (Matrix4x4 theGuiMatrix)
	{
		itsGuiMatrix = theGuiMatrix;
	}
}
