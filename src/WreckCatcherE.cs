/*
 * Accepts every wreck pickup by always returning true, storing nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class WreckCatcherE : MonoBehaviour
{
    public bool PickupWreck()
    {
        return true;
    }
}
