using UnityEngine;
using System.Globalization;

/// <summary>
/// The save store over PlayerPrefs: nine player entries (1 to 9), each with its own keys. The static
/// members act on the current entry and work in any scene, with or without this component; the
/// instance members serve the entrance hall, which chooses the entry. Int tables are kept as
/// space-separated integers in the same key space as strings.
/// </summary>
[System.Serializable]
public class UserPrefsManager : MonoBehaviour
{
	const string itsCurrentEntryKey = "CurrentEntry";

	static int CurrentEntry {
		get { return Mathf.Clamp (ParseInt (PlayerPrefs.GetString (itsCurrentEntryKey, "1"), 1), 1, 9); }
	}

	static string EntryKey (int theEntry, string theKey)
	{
		return theEntry.ToString ("D") + ":" + theKey;
	}

	static int ParseInt (string theText, int theDefault)
	{
		int myValue;
		return int.TryParse (theText, NumberStyles.Integer, CultureInfo.InvariantCulture, out myValue) ? myValue : theDefault;
	}

	public virtual int GetCurrentEntry ()
	{
		return CurrentEntry;
	}

	/// <summary>
	/// Selects the entry the static members act on, and keeps the choice for the next run.
	/// </summary>
	public virtual void SetCurrentEntry (int theEntry)
	{
		PlayerPrefs.SetString (itsCurrentEntryKey, Mathf.Clamp (theEntry, 1, 9).ToString ("D"));
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Reads a key of any entry; "" when it is unset.
	/// </summary>
	public virtual string GetStringIndexed (int theEntry, string theKey)
	{
		return PlayerPrefs.GetString (EntryKey (theEntry, theKey), string.Empty);
	}

	public static string GetStringEntry (string theKey, string theDefault)
	{
		return PlayerPrefs.GetString (EntryKey (CurrentEntry, theKey), theDefault);
	}

	public static void SetStringEntry (string theKey, string theValue)
	{
		PlayerPrefs.SetString (EntryKey (CurrentEntry, theKey), theValue);
	}

	public static int GetIntEntry (string theKey, int theDefault)
	{
		string aKey = EntryKey (CurrentEntry, theKey);
		return PlayerPrefs.HasKey (aKey) ? ParseInt (PlayerPrefs.GetString (aKey), theDefault) : theDefault;
	}

	public static void SetIntEntry (string theKey, int theValue)
	{
		SetStringEntry (theKey, theValue.ToString ("D"));
	}

	/// <summary>
	/// Null when the key is unset.
	/// </summary>
	public static int[] GetIntTable (string theKey)
	{
		string aKey = EntryKey (CurrentEntry, theKey);
		if (!PlayerPrefs.HasKey (aKey))
			return null;
		string[] myItems = PlayerPrefs.GetString (aKey).Split ((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
		int[] myTable = new int[myItems.Length];
		for (int ii = 0; ii < myItems.Length; ii++)
			myTable [ii] = ParseInt (myItems [ii], 0);
		return myTable;
	}

	public static void SetIntTable (string theKey, int[] theTable)
	{
		string[] myItems = new string[theTable.Length];
		for (int ii = 0; ii < theTable.Length; ii++)
			myItems [ii] = theTable [ii].ToString ("D");
		SetStringEntry (theKey, string.Join (" ", myItems));
	}

	public static void DeleteEntry (string theKey)
	{
		PlayerPrefs.DeleteKey (EntryKey (CurrentEntry, theKey));
	}

	public static void SaveEntries ()
	{
		PlayerPrefs.Save ();
	}
}
