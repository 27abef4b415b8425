/*
 * Base class for relics. Subclasses override the name, description, icon, rarity and base cost,
 * and override whichever On hooks they need; the base hooks do nothing. Hooks with ref parameters
 * hand a value to the relic, which may change it in place for the caller. Cost, icon and tooltip
 * helpers read the properties through virtual dispatch, so they return the subclass's values.
 */
using System;
using DG.Tweening;
using Newtonsoft.Json;
using TooltipSystem;
using UnityEngine;

[System.Serializable]
public class Relic : IItem
{
    public virtual string RelicName { get; } = "";
    public virtual Rarity RelicRarity { get; }
    public virtual string RelicDescription { get; } = "";
    public virtual string IconName { get; } = "";
    /// <summary>
    /// Base cost before the day-based increase added in GetItemCost.
    /// </summary>
    public virtual int ItemCost { get; } = 100;

    /// <summary>
    /// The field is private, so JsonProperty is what makes Json.NET save and restore the ID.
    /// </summary>
    [JsonProperty]
    private System.Guid _ItemID;

    public System.Guid ItemID
    {
        get { return _ItemID; }
    }

    [JsonConstructor]
    public Relic()
    {
        // Inside the constructor _ItemID is still Guid.Empty, so each new relic gets a fresh Guid.
        // On load, Json.NET runs this constructor and then overwrites the field with the saved
        // value.
        _ItemID = ItemID == System.Guid.Empty ? System.Guid.NewGuid() : ItemID;
    }

    public void ClearTooltip()
    {
        GameObject.Find("RelicToolTip_New").GetComponent<RelicToolTip_New>().background.gameObject.SetActive(false);
    }

    public Rarity GetRarity()
    {
        return RelicRarity;
    }

    public void DisplayTooltip()
    {
        GameObject.Find("RelicToolTip_New").GetComponent<RelicToolTip_New>().InitRelicToolTip(this);
    }

    public virtual string GetFlavorText()
    {
        return "";
    }
    
    /// <summary>
    /// Price grows with the day number: 10 per day from ritual level 3, and 5 per day below it.
    /// With base cost 100 on day 4, that is 140 at level 3 or above and 120 below.
    /// </summary>
    public int GetItemCost()
    {
        if (DataManager.Instance.PlayerData.RitualLevel >= 3)
        {
            return (10 * DataManager.Instance.PlayerData.DayNumber) + ItemCost;
        }
        return (5 * DataManager.Instance.PlayerData.DayNumber) + ItemCost;
    }
    
    public Sprite GetItemIcon()
    {
        // Resources.Load returns null when no sprite exists at Relics/Icons/ plus IconName.
        return Resources.Load<Sprite>("Relics/Icons/" + IconName);
    }

    public virtual void OnDeath(ICombat UnitThatDied, ref bool PreventsDeath)
    {
        
    }
    public void ItemInfo()
    {
    }
    public virtual void OnCalculateTotalShopUpgrades(ref int TotalShopUpgrades)
    {
        
    }
	public virtual void OnCalculateTotalAvailableZombies(ref int TotalAvailableZombies)
    {
       
    }
	public virtual void OnCalculateTotalPartsForZombies(ref int TotalParts)
    {
        
    }
	public virtual void OnWorkDone(ref int WorkAmount, WorkType ThisType)
    {
        
    }
    public virtual void OnWorkPhaseBonus(ref int CurrentBonus, WorkType ThisType)
    {
        
    }
	public virtual void OnNewDay()
    {
        
    }
	public virtual void OnPurchase()
    {
        
    }
    public string GetRelicDescription()
    {
        return RelicDescription;
    }

    public string GetRelicName()
    {
        return RelicName;
    }
    
    public virtual void OnAttack(ICombat ThisAttacker, ICombat ThisDefender)
    {
       
    }
    public virtual void OnDodge(ICombat ThisUnitDodged, float Damage)
    {
        
    }
    public virtual void OnDamageTaken(ref float DamageAmount, ICombat ThisMonster)
    {
        
    }
    public virtual void OnCalcDamage(ref float DealDamageAmount, ICombat UnitThatDealtDamage, ref bool CantBeDodged)
    {
        
    }
    public virtual void OnCrit(ref float CritMultiplier, ICombat ThisUnitCrit, ref bool CantBeCrit)
    {
        
    }
    public virtual void OnVillagerDeath(int Amount)
    {
        
    }
    public virtual void PreCombat(ICombat ThisMonster)
    {
        
    }

    public virtual void OnOrganComposted(Part ThisOrgan)
    {
        
    }
    public virtual void OnSpellCast(ISpell ThisSpell, GameObject ThisTarget)
    {
        
    }

    public virtual void OnMonsterCardCheckCritMulti(ref float ThisAmount)
    {
        
    }

    public virtual void OnDemonPartGenerationBattlePhase(ref float ChanceToGenerate, ref bool WillDuplicate)
    {
        
    }

    public string GetItemName()
    {
        return GetRelicName();
    }
}
