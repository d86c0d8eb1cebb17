/*
 * Scales incoming damage by an absorb rate only while it is switched on. It starts inactive with a
 * rate of 1, so turning it on without a rate leaves damage unchanged.
 */
using UnityEngine;
using System;

[Serializable]
public class DamageAbsorber : MonoBehaviour
{
    float itsAbsorbRate;
    bool isActive;

    public virtual void Awake()
    {
        itsAbsorbRate = 1;
        isActive = false;
    }

    public virtual void SetAbsorbRate(float theRate)
    {
        // A value of 1.5 is stored as 1, which means no reduction, and -0.2 is stored as 0, which
        // means full absorption.
        itsAbsorbRate = Mathf.Clamp01(theRate);
    }

    public virtual void SetActive(bool theValue)
    {
        isActive = theValue;
    }

    public virtual float TestDamage(float theDamage)
    {
        if (!isActive)
            return theDamage;
        // Example: with the rate at 0.3, 50 damage comes back as 15.
        return theDamage * itsAbsorbRate;
    }
}
