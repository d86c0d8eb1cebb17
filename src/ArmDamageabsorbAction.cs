using System;
using UnityEngine;
/// <summary>
/// Toggles a damage absorber that the parent vehicle's LifeManager is told about in Start.
/// </summary>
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
        this.itsDamageAbsorber = (DamageAbsorber) this.GetComponent(typeof(DamageAbsorber));
        this.itsAbsorbRate = (float) 1;
        this.itsLuckShift = (float) 1;
        this.isPowerActive = false;
    }
    public override void Start()
    {
        ArmDamageabsorbAction armDamageabsorbAction;
        Transform transform;
        LifeManager lifeManager;
        armDamageabsorbAction = this;
        transform = null;
        lifeManager = null;
        // With no parent, or a parent without a LifeManager, the absorber is never registered,
        // though it can still be toggled.
        transform = this.itsTransform.parent;
        if (transform)
        {
            lifeManager = (LifeManager) transform.GetComponent(typeof(LifeManager));
            if (lifeManager)
            {
                lifeManager.SetDamageAbsorber(this.itsDamageAbsorber);
            }
        }
        armDamageabsorbAction.SetAbsorbRate((float) this.GetRuntimeLevel());
    }
    private void SetAbsorbRate(float theValue)
    {
        this.itsAbsorbRate = Mathf.Clamp(theValue, 0.5f, (float) 10);
        // Stored rate is 1 over (level times luck plus 1); for example level 2 with luck 1 gives
        // one third, and level 0, clamped to 0.5, gives two thirds.
        this.itsDamageAbsorber.SetAbsorbRate(1f / (this.itsAbsorbRate * this.itsLuckShift + 1f));
    }
    public override void SetLuckLevel(int theLevel)
    {
        // Each luck point adds 5 percent, five times the beam's rate.
        this.itsLuckShift = (float) 1 + (float) theLevel * 0.05f;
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
        return new Vector4((float) 0, (float) 180, (float) 0, (float) (-1));
    }
    /// <summary>
    /// Same wreck thresholds as Chargedbeam: 5, 15, 50, 150 and 500 give levels 1 through 5.
    /// </summary>
    public override int WreckToLevel(int theWreckCount)
    {
        int num;
        num = 0;
        if (theWreckCount < 50)
        {
            if (theWreckCount < 5)
            {
                num = 0;
            }
            else
            {
                if (theWreckCount < 15)
                {
                    num = 1;
                }
                else
                {
                    num = 2;
                }
            }
        }
        else
        {
            if (theWreckCount < 150)
            {
                num = 3;
            }
            else
            {
                if (theWreckCount < 500)
                {
                    num = 4;
                }
                else
                {
                    num = 5;
                }
            }
        }
        return num;
    }
    public override void Main()
    {
    }
}
