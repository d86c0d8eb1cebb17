/*
 * Switches a DamageAbsorber on the same object on and off. Awake finds the absorber. Start
 * registers it with a LifeManager on the parent, if one exists, and sets its rate from the runtime
 * level. The rate handed to the absorber is 1 / (level rate * luck shift + 1), so higher levels
 * and luck give smaller values. TriggerOn toggles the absorber, and TriggerOut only switches it
 * off.
 */
using System;
using UnityEngine;
[Serializable]
public class ArmDamageabsorbAction : ArmamentAction
{
    private Transform itsTransform;
    private DamageAbsorber itsDamageAbsorber;
    private float itsAbsorbRate;
    private float itsLuckShift;
    private bool isPowerActive;
    public ArmDamageabsorbAction() : base()
    {
    }
    public override void Awake()
    {
        this.itsTransform = base.transform;
        // The absorber must be on this object, because later calls use it without a check.
        this.itsDamageAbsorber = (DamageAbsorber) this.GetComponent(typeof(DamageAbsorber));
        this.itsAbsorbRate = 1f;
        this.itsLuckShift = 1f;
        this.isPowerActive = false;
    }
    public override void Start()
    {
        Transform myParent;
        LifeManager lifeManager;
        myParent = this.itsTransform.parent;
        // With no parent or no LifeManager, the absorber is not registered, but its rate is still
        // set below.
        if (myParent)
        {
            lifeManager = (LifeManager) myParent.GetComponent(typeof(LifeManager));
            if (lifeManager)
            {
                lifeManager.SetDamageAbsorber(this.itsDamageAbsorber);
            }
        }
        this.SetAbsorbRate(this.GetRuntimeLevel());
    }
    private void SetAbsorbRate(float theValue)
    {
        this.itsAbsorbRate = Mathf.Clamp(theValue, 0.5f, 10f);
        // For example, level 3 with luck 0 gives 1 / (3 + 1) = 0.25. Level 0 clamps to 0.5 and
        // gives 1 / 1.5 ≈ 0.667.
        this.itsDamageAbsorber.SetAbsorbRate(1f / (this.itsAbsorbRate * this.itsLuckShift + 1f));
    }
    public override void SetLuckLevel(int theLevel)
    {
        // Each luck level adds 5%. At level rate 3, luck 4 gives 1 / (3 * 1.2 + 1) ≈ 0.217. Both
        // factors are kept, so whichever setter runs last combines them.
        this.itsLuckShift = 1f + theLevel * 0.05f;
        this.itsDamageAbsorber.SetAbsorbRate(1f / (this.itsAbsorbRate * this.itsLuckShift + 1f));
    }
    public override void TriggerOn()
    {
        if (this.isPowerActive)
        {
            this.isPowerActive = false;
        }
        else
        {
            this.isPowerActive = true;
        }
        this.itsDamageAbsorber.SetActive(this.isPowerActive);
    }
    public override void TriggerOut()
    {
        if (this.isPowerActive)
        {
            this.isPowerActive = false;
            this.itsDamageAbsorber.SetActive(false);
        }
    }
    public override bool GetStatus()
    {
        return this.isPowerActive;
    }
    public override int GetArmamentId()
    {
        return 14;
    }
    public override string GetDisplayName()
    {
        return "Damageabsorb";
    }
    public override bool GetOffsetMode()
    {
        return false;
    }
    public override Vector4 GetActionRange()
    {
        return new Vector4(0f, 180f, 0f, -1f);
    }
    /// <summary>
    /// Thresholds at 5, 15, 50, 150 and 500 map wreck counts to levels 0 to 5.
    /// </summary>
    public override int WreckToLevel(int theWreckCount)
    {
        int myLevel;
        if (theWreckCount < 50)
        {
            if (theWreckCount < 5)
            {
                myLevel = 0;
            }
            else
            {
                if (theWreckCount < 15)
                {
                    myLevel = 1;
                }
                else
                {
                    myLevel = 2;
                }
            }
        }
        else
        {
            if (theWreckCount < 150)
            {
                myLevel = 3;
            }
            else
            {
                if (theWreckCount < 500)
                {
                    myLevel = 4;
                }
                else
                {
                    myLevel = 5;
                }
            }
        }
        return myLevel;
    }
    public override void Main()
    {
    }
}
