/*
 * Keeps the weapon ids the player has unlocked, in unlock order, as a 100-entry int table saved
 * under "01A00". It maps those ids to weapon prefabs in itsArmaments, whose slot index must equal
 * the prefab's id. Start must run before the other methods use the table. CountWrecks passes wreck
 * counts to a weapon's UpdateTest and appends the weapon's id to the list when that call returns a
 * new level.
 */
using UnityEngine;

[System.Serializable]
public class ArmamentStoreManager : MonoBehaviour {

    /// <summary>
    /// Slot n holds the prefab whose GetArmamentId returns n; other slots may be empty.
    /// </summary>
    public GameObject[] itsArmaments = new GameObject[100];

    #region PRIVATE_MEMBERS

    /// <summary>
    /// Filled from the front; the first zero ends the list.
    /// </summary>
    int[] itsOccurrenceTable;
    int itsEntryCount;
    #endregion

    #region PUBLIC_MEMBER_FUNCTION

    #region MAIN_FUNCTION
    public void Start()
    {
        int itsLoop;

        // A missing table, or one of another length, is replaced by the default.
        itsOccurrenceTable = UserPrefsManager.GetIntTable("01A00");
        if (itsOccurrenceTable != null)
            if (itsOccurrenceTable.Length == 100)
            {
                // count number of entires
                itsEntryCount = 100;
                for (itsLoop = 0; itsLoop < 100; ++itsLoop)
                    if (itsOccurrenceTable[itsLoop]  == 0) { itsEntryCount = itsLoop; break; }
            }
            else
                MakeDefaultTable ();
        else
            MakeDefaultTable ();
    }
    #endregion


    // user defaults is null or not match
    void MakeDefaultTable ()
    {
        itsOccurrenceTable = new int[100];
        // The default list holds a single id.
        itsOccurrenceTable[0] = 26;
        itsEntryCount = 1;
        UserPrefsManager.SetIntTable ("01A00",itsOccurrenceTable);
    }

    public int GetSize ()
    {
        return itsEntryCount;
    }

    public GameObject GetItem (int theIndex)
    {
        int itsEntryValue;

        itsEntryValue = itsOccurrenceTable[theIndex];
        // Zero or negative entries are empty slots and return null.
        if (0 >= itsEntryValue) return null;
        return GetItemByEntry (itsEntryValue);
    }

    public GameObject GetItemByEntry (int theEntryIndex)
    {
        GameObject itsCollectable;
		
        itsCollectable = itsArmaments[theEntryIndex];
        if (itsCollectable)
        {
            // A prefab in the wrong slot is treated as absent.
            if (itsCollectable.GetComponent<ArmamentAction> ().GetArmamentId() != theEntryIndex)
                itsCollectable = null;
        }

        return itsCollectable;
    }

    public int GetId(int theIndex)
    {
        return itsOccurrenceTable[theIndex];
    }

    public int CountWrecks (int theWreckId, int theWreckCount)
    {
        int retCount;
        int itsIndex;

        retCount = 0;
        if (itsArmaments[theWreckId])
        {
            retCount = itsArmaments[theWreckId].GetComponent<ArmamentAction> ().UpdateTest (theWreckCount);
            // A positive result means UpdateTest granted a level; the id is then added at the
            // first empty slot unless it is already listed, and nothing is added when all 100
            // slots are taken.
            if (0 < retCount)
            {
                for (itsIndex = 0; itsIndex < 100; ++itsIndex)
                {
                    if (0 < itsOccurrenceTable[itsIndex])
                    {
                        if (itsOccurrenceTable[itsIndex] == theWreckId) break;
                    }
                    else
                    {
                        itsOccurrenceTable[itsIndex] = theWreckId;
                        itsEntryCount = itsIndex + 1;

                        UserPrefsManager.SetIntTable ("01A00",itsOccurrenceTable);
                        break;
                    }
                }
            }
        }
        return retCount;
    }

    public int TestWrecks ()
    {
        int retPointSum;
        int		itsLoop;
        GameObject itsArmament;
        ArmamentAction itsAction;

        retPointSum = 0;
        for (itsLoop = 0; itsLoop < 100; ++itsLoop)
        {
            itsArmament = itsArmaments[itsLoop];
            if (itsArmament)
            {
                itsAction = itsArmament.GetComponent<ArmamentAction> ();
                // Sums the saved wreck counts of every correctly placed prefab; misplaced ones are
                // skipped and reported only in the editor.
                if (itsAction.GetArmamentId () == itsLoop) retPointSum += itsAction.GetWreckCount ();
                else
                    if (Application.isEditor)
                        print ("Invalid armament id " + itsAction.GetArmamentId () + " in slot " + itsLoop);
            }

        }
		return retPointSum;
	}
    #endregion
}
