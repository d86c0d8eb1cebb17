/*
 * Base behaviour for weapons: it turns a held trigger into TriggerOn and TriggerOff calls, shuts
 * the weapon down once at the end of a life or stage, and keeps per-weapon progress through
 * UserPrefsManager. Subclasses override the virtual hooks. The saved three-int table holds the
 * current level at 0, the wreck count at 1 and the level earned by wrecks at 2, and is keyed by
 * the weapon's id.
 */
using UnityEngine;

/// <summary>
/// ArmamantAction classes are for player's special moves, those are activated by the Fire Button
///  the values are hard coded, not file loaded.
/// </summary>

[System.Serializable]
public class ArmamentAction : MonoBehaviour {

	/// <summary>
	/// Mirrors the last SetTrigger state, so each edge calls TriggerOn or TriggerOff only once.
	/// </summary>
	bool	itsTriggerStatus;
	/// <summary>
	/// Latches true on the first of LifeEnding, BombActivate or LeaveForHome; after that SetTrigger
	/// is ignored and CloseArmament never runs again.
	/// </summary>
	bool	itsEndingStatus;

	public void LifeEnding ()
	{
		if (itsEndingStatus == false)
		{
			itsEndingStatus = true;
			CloseArmament ();
		}
	}

	public void BombActivate ()
	{
		if (itsEndingStatus == false)
		{
			itsEndingStatus = true;
			CloseArmament ();
		}
	}

	public void LeaveForHome ()
	{
		if (itsEndingStatus == false)
		{
			itsEndingStatus = true;
			CloseArmament ();
		}
	}

	// Armaments must be closed at ending stage
	private void CloseArmament ()
	{
		// A held trigger is released first, and then TriggerOut always runs, so subclasses can
		// stop their effects whether or not the trigger was down.
		if (itsTriggerStatus) {
			itsTriggerStatus = false;
			TriggerOff ();
		}
		TriggerOut ();
	}

	public virtual void Awake () {}
	public virtual void Start () {}
	public virtual void Update () {}
	public virtual void FixedUpdate () {}
	public virtual void SetLuckLevel (int theLevel) {}
	public virtual void ImpactOccurred () {}
	public virtual void Main () {}

	public bool SetTrigger (bool theValue) {
		// ended armaments no respond
		if (itsEndingStatus == false) {
			if (theValue){
				if (itsTriggerStatus == false) {
					itsTriggerStatus = true;
					TriggerOn ();
				}
			}else {
				if (itsTriggerStatus) {
					itsTriggerStatus = false;
					TriggerOff ();
				}
			}
		}
		// Returns the subclass's status even after ending, so callers see the weapon's own state
		// rather than the trigger flag.
		return GetStatus ();
	}

	public virtual void TriggerOn ()
	{
	}

	public virtual void TriggerOff ()
	{
	}

	public virtual void TriggerOut ()
	{
	}

	public virtual	bool GetStatus ()
	{
		return false;
	}

	public virtual int GetArmamentId ()
	{
		return 0;
	}

	public virtual string GetDisplayName ()
	{
		return string.Empty;
	}

	public virtual bool GetOffsetMode ()
	{
		return true;
	}

	public virtual Vector4 GetActionRange ()
	{
		return Vector4.zero;
	}

	public virtual int GetRuntimeLevel ()
	{
		// Only the player's weapons use the saved level; all others run at level 1.
		if (transform.root.tag == "Player") return GetPlayerLevel ();
		return 1;
	}

	public virtual int GetPlayerLevel ()
	{
		int[] itsIntTable;

		itsIntTable = UserPrefsManager.GetIntTable (MakePrefsKey ());
		if (itsIntTable != null) return itsIntTable[0];
		return GetDefaultLevel ();
	}

	public virtual int GetMaxLevel ()
	{
		// A very large wreck count yields the top level the subclass's WreckToLevel can give.
		return WreckToLevel (999999);
	}

	public virtual int GetWreckCount ()
	{
		int[] itsIntTable;

		itsIntTable = UserPrefsManager.GetIntTable (this.MakePrefsKey ());
		if (itsIntTable == null) return 0;
		else return itsIntTable[1];
	}

	public virtual int UpdateTest (int theWreckAdded)
	{
		int itsRetVal = 0;
		int itsLevel;
		int itsWrecks;
		int itsWreckLevel;
		int[] itsIntTable;

		itsIntTable = UserPrefsManager.GetIntTable (this.MakePrefsKey ());
		if (itsIntTable != null)
		{
			itsLevel		= itsIntTable[0];
			itsWrecks		= itsIntTable[1];
			itsWreckLevel	= itsIntTable[2];
		}
		else
		{
			itsLevel		= GetDefaultLevel ();
			itsWrecks		= 0;
			itsWreckLevel	= itsLevel;
			itsIntTable		= new int[3];
		}
			
		// add new level
		if (itsLevel < itsWreckLevel )
		{
			// At most one level is gained per call, and it is taken before the new wrecks count,
			// so a level earned now is granted on the next call. For example, Whiskerbeam stored
			// as {0,4,0}: adding 1 saves {0,5,1} and returns 0; the next call returns 1.
			++itsLevel;
			itsRetVal = itsLevel;
		}

		// add more wreck
		itsWrecks += theWreckAdded;
		// Max keeps the earned level from dropping, including a level raised by ForceLevel.
		itsWreckLevel = Mathf.Max (WreckToLevel (itsWrecks), itsWreckLevel);

		itsIntTable[0] = itsLevel;
		itsIntTable[1] = itsWrecks;
		itsIntTable[2] = itsWreckLevel;
		UserPrefsManager.SetIntTable (this.MakePrefsKey (), itsIntTable);

		return itsRetVal;
	}

	public virtual void ForceLevel (int theLevel)
	{
		string itsPrefsKey;
		int[] itsIntTable;

		itsPrefsKey = MakePrefsKey ();
		itsIntTable = UserPrefsManager.GetIntTable (itsPrefsKey);
		// exist?
		if (itsIntTable != null)
		{
			// Only a higher level is accepted, and accepting it resets the wreck count to 0.
			if (itsIntTable[2] < theLevel)
			{
				itsIntTable[1] = 0;
				itsIntTable[2] = theLevel;
				UserPrefsManager.SetIntTable (itsPrefsKey, itsIntTable);
			}
		}
		else
		{
			itsIntTable = new int[3];
			itsIntTable[0] = GetDefaultLevel ();
			itsIntTable[1] = 0;
			itsIntTable[2] = Mathf.Max (theLevel, itsIntTable[0]);
			UserPrefsManager.SetIntTable (itsPrefsKey, itsIntTable);
		}
	}

	string MakePrefsKey ()
	{
		// D2 pads the id to two digits; id 47 gives "04A47" and id 7 gives "04A07".
		return "04A" + GetArmamentId().ToString ("D2");
	}

	public virtual int WreckToLevel (int theWreckCount)
	{
		return 0;
	}

	public virtual int GetDefaultLevel ()
	{
		return 0;
	}

	public virtual void SetLayer (int theLayer)
	{
		Component[] itsComponents;

		itsComponents = this.GetComponentsInChildren (typeof(Transform), true);
		if (itsComponents != null)
		{
			foreach (Component itsElement in itsComponents)
			{
				// Inactive children are included, and only objects still on layer 0 are moved, so
				// children already on another layer keep it.
				if (itsElement.gameObject.layer == 0) itsElement.gameObject.layer = theLayer;
			}			
		}
	}
}
