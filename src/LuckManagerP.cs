/*
 * Player variant: the level is external luck plus an internal luck worked out once in Awake, and
 * the result is also kept in the static itsPlayerLuckLevel.
 */
using System;
using UnityEngine;

[Serializable]
public class LuckManagerP : LuckManager
{
	public static int itsPlayerLuckLevel;
	
	private int itsInternalLuck;
	
	public LuckManagerP() : base() { }
	
	protected override void SetupLuckLevel ()
	{
		int[] theLuckTable;
		// Internal luck is 1 on a lucky day, else 0, plus the first two entries of the stored
		// table if it exists. For example, a lucky day with table [2, 1, 0] gives 4. Entry 2 is
		// then set to 1 and saved.
		itsInternalLuck = !CalenderManager.TestDate (CalenderManagerDateType.LUCKYDAY) ? 0 : 1;
		theLuckTable = UserPrefsManager.GetIntTable ("06A02");
		if (theLuckTable != null) {
			itsInternalLuck = checked (itsInternalLuck + ((theLuckTable [0]) + (theLuckTable [1])));
			theLuckTable [2] = 1;
			UserPrefsManager.SetIntTable ("06A02", theLuckTable);
		}
	}

	protected override int GetLuckLevel (int theExternalLuck)
	{
		// With internal luck 4 and external luck 1 this stores and returns 5; checked arithmetic
		// throws on overflow.
		itsPlayerLuckLevel = checked (theExternalLuck + itsInternalLuck);
		return itsPlayerLuckLevel;
	}
}
