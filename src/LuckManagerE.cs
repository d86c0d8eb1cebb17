/*
 * Uses the external luck value directly as the luck level.
 */
using System;

[Serializable]
public class LuckManagerE : LuckManager
{
	public LuckManagerE ()
	{}
	
	protected override int GetLuckLevel (int theExternalLuck)
	{ 
		return theExternalLuck;
	}
}
