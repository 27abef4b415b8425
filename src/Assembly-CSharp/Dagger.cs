/*
 * Defines a fast melee weapon item with fixed read-only stats. Only its id is serialized, tooltips
 * are shown through the scene's WeaponToolTIp object, and equipping it shows the dagger model and
 * swaps the unit's animator.
 */
using System;
using UnityEngine;

[Serializable]
public class Dagger : IWeapon, IItem
{
    [Newtonsoft.Json.JsonProperty]
    private Guid _ItemID;
    public Guid ItemID => _ItemID;
    public string WeaponName => "Weapon_Dagger";
    public string WeaponDescription => "Weapon_Dagger_Description";
    /// <summary>
    /// At 1.5 attacks per second and a 0.4 multiplier it deals 0.6 multiplier per second, against
    /// the crossbow's 0.25 × 1.0 = 0.25.
    /// </summary>
    public float AttacksPerSecond => 1.5f;
    public float DamageMultiplier => 0.4f;

    public float LifeSteal => 0.0f;
    public float Range => 1.0f;
    public string RangeProjectilePrefab => null;

    public bool IsMelee => true;
    public int IronCost => 25;



    [Newtonsoft.Json.JsonConstructor]
    public Dagger()
    {
        // A new instance gets a fresh id. When loading, Newtonsoft then fills the JsonProperty
        // field, so the stored id wins.
        _ItemID = (ItemID == Guid.Empty) ? Guid.NewGuid() : ItemID;
    }

    public void Attack(ICombat target)
    {
    }

    public void ClearTooltip()
    {
        GameObject.Find("WeaponToolTIp").GetComponent<WeaponToolTip>().background.gameObject.SetActive(false);
    }

    public void DisplayTooltip()
    {
        GameObject.Find("WeaponToolTIp").GetComponent<WeaponToolTip>().InitTooltipForWeapon(this);
    }

    public int GetItemCost()
    {
        return IronCost;
    }

    public Sprite GetItemIcon()
    {
        return Resources.Load<Sprite>("GraphicalAssets/Weapons/Dagger");
    }

    public Rarity GetRarity()
    {
        return default(Rarity);
    }

    public void Init(UnitAI ThisUnit)
    {
        // The unit must have EquipableWeapons, which holds the dagger model and its controller.
        ThisUnit.GetComponent<EquipableWeapons>().Dagger.SetActive(true);
        ThisUnit.SpriteAnimator.runtimeAnimatorController = ThisUnit.GetComponent<EquipableWeapons>().DaggerController;
    }

    public void ItemInfo()
    {
    }
    public string GetItemName()
    {
        return WeaponName;
    }
}
