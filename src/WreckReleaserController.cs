/*
 * Decides, when its object's life ends, whether to leave a wreck behind. SetupWreck stores the
 * wreck id and the base release rate. LifeOver detaches the object and rolls against the rate
 * scaled by the player's luck multiplier. On success it spawns a wreck with that id after 0.1 s,
 * and it destroys the object in either case.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class WreckReleaserController : MonoBehaviour
{
    public GameObject itsWreck;
    private static float[] itsLuckTable;

    private int itsWreckId;
    private float itsReleaseRate;

    public void Awake()
    {
        if (itsLuckTable == null)
        {
            // This static multiplier table is built once and shared by every instance.
            itsLuckTable = new float[8];
            itsLuckTable[0] = 1f;
            itsLuckTable[1] = 1.03f;
            itsLuckTable[2] = 1.08f;
            itsLuckTable[3] = 1.15f;
            itsLuckTable[4] = 1.24f;
            itsLuckTable[5] = 1.35f;
            itsLuckTable[6] = 1.48f;
            itsLuckTable[7] = 1.63f;
        }
    }

    public void SetupWreck(int theWreckId, float theReleaseRate)
    {
        itsWreckId = theWreckId;
        itsReleaseRate = theReleaseRate;
    }

    public void SetReleaseRate(float theReleaseRate)
    {
        itsReleaseRate = theReleaseRate;
    }

    public IEnumerator LifeOver()
    {
        transform.parent = null;
        // Luck levels above 7 use the last multiplier; for example, rate 0.5 at level 3 succeeds
        // with probability 0.575.
        if (UnityEngine.Random.value < itsReleaseRate*itsLuckTable[Mathf.Min(LuckManagerP.itsPlayerLuckLevel, 7)])
        {
            yield return new WaitForSeconds(0.1f);
            ((EnemyWreckController) (((GameObject) Instantiate(itsWreck, transform.position, Quaternion.identity)).GetComponent(typeof(EnemyWreckController)))).SetWreckId(itsWreckId);
        }

        Destroy(gameObject);
    }
}
