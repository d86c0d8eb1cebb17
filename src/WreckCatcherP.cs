/*
 * Holds up to ten wreck ids in ordered slots and releases them one at a time. PickupWreck appends
 * an id while there is room and no drop is running. DropWreck starts a coroutine that spawns a
 * wreck below this object once the space beneath is clear, then shifts the later slots down. While
 * a drop runs, isBusy blocks both pickups and further drops, and SaveBooty writes the slot array
 * to preferences.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class WreckCatcherP : MonoBehaviour
{
    public GameObject itsWreck;
    public AudioClip itsDropSoundClip;
    public float itsDropSoundVolume;

    /// <summary>
    /// Zero marks an empty slot; DropWreck ignores slots holding 0 or less.
    /// </summary>
    private int[] itsWrecks;
    private int itsWreckCount;
    private bool isBusy;

    public void Awake()
    {
        itsWrecks = new int[10];
        itsWreckCount = 0;
        isBusy = false;
    }

    public bool PickupWreck(int theWreckId)
    {
        bool result;
        if (itsWreckCount < itsWrecks.Length)
            if (!isBusy)
            {
                itsWrecks[itsWreckCount] = theWreckId;
                itsWreckCount = checked(itsWreckCount + 1);
                result = true;
            }
            else
                result = false;
        else
            result = false;
        return result;
    }

    public int GetWreckCount()
    {
        return itsWreckCount;
    }

    public void SaveBooty()
    {
        if (0 < itsWreckCount)
            UserPrefsManager.SetIntTable("01C00", itsWrecks);
    }

    public int GetWreckId(int theRoomIndex)
    {
        return itsWrecks[theRoomIndex];
    }

    public bool RefBusy()
    {
        return isBusy;
    }

    public void DropWreck(int theRoomIndex)
    {
        if (0 < itsWrecks[theRoomIndex] && !isBusy)
        {
            isBusy = true;
            StartCoroutine(DropSequence(theRoomIndex));
        }
    }

    public IEnumerator DropSequence(int theRoomIndex)
    {
        int theWrecId;
        int theIndex;
        GameObject theWreck;
        Vector3 thePosition;
        theWrecId = itsWrecks[theRoomIndex];
        itsWrecks[theRoomIndex] = 0;

        // Waits each frame while anything lies within 3.7 units straight below, since the wreck
        // spawns 3.6 units down.
        while (Physics.Raycast(transform.position, transform.up*-1, 3.7f))
        {
            yield return null;
        }

        thePosition = transform.TransformPoint(new Vector3(0, -3.6f, 0));
        AudioSource.PlayClipAtPoint(itsDropSoundClip, thePosition, itsDropSoundVolume);
        theWreck = (GameObject) Instantiate(itsWreck, thePosition, Quaternion.identity);
        theWreck.rigidbody.AddForce(transform.TransformDirection(Vector3.up*-50), ForceMode.VelocityChange);
        yield return null;
        ((EnemyWreckController) theWreck.GetComponent(typeof(EnemyWreckController))).SetWreckId(theWrecId);

        if (!(theRoomIndex >= itsWrecks.Length - 1))
        {
            // Moves each later slot down by one, 0.1 s apart: dropping slot 2 of [5,7,9,4] leaves
            // [5,7,4,0].
            for (theIndex = theRoomIndex + 1; theIndex < itsWrecks.Length; theIndex++)
            {
                yield return new WaitForSeconds(0.1f);
                itsWrecks[theIndex - 1] = itsWrecks[theIndex];
                itsWrecks[theIndex] = 0;
            }
        }

        // The count drops only after shifting, and isBusy stays set for another 0.2 s.
        itsWreckCount--;
        yield return new WaitForSeconds(0.2f);
        isBusy = false;
    }
}
