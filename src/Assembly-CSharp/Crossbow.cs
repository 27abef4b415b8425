/*
 * Defines a ranged weapon item whose stats are fixed read-only values. It serializes through
 * Newtonsoft.Json with only its id stored, and equipping it switches the unit's visible weapon and
 * animator. Each tooltip call looks up a scene object named WeaponToolTIp again.
 */
using System;
using UnityEngine;

[Serializable]
public class Crossbow : IWeapon, IItem
{
    [Newtonsoft.Json.JsonProperty]
    private Guid _ItemID;
    public Guid ItemID => _ItemID;
    public float LifeSteal => 0.0f;
    public string WeaponName => "Weapon_Crossbow";
    public string WeaponDescription => "Weapon_Crossbow_Description";

    /// <summary>
    /// A rate of 0.25 per second means one attack every four seconds.
    /// </summary>
    public float AttacksPerSecond => .25f;

    public float DamageMultiplier => 1.0f;

    public bool IsMelee => false;

    public float Range => 10;

    public string RangeProjectilePrefab => "CrossbowProjectilePrefab";

    public int IronCost => 50;




    [Newtonsoft.Json.JsonConstructor]
    public Crossbow()
    {
        // A new instance gets a fresh id. On load, Newtonsoft sets the JsonProperty field after
        // this constructor runs, so the saved id replaces the fresh one.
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
        return Resources.Load<Sprite>("GraphicalAssets/Weapons/Crossbow");
    }

    public Rarity GetRarity()
    {
        return default(Rarity);
    }

    public void Init(UnitAI ThisUnit)
    {
        // Expects the unit to carry EquipableWeapons, which supplies both the crossbow model and
        // its animator controller.
        ThisUnit.GetComponent<EquipableWeapons>().Crossbow.SetActive(true);
        ThisUnit.SpriteAnimator.runtimeAnimatorController = ThisUnit.GetComponent<EquipableWeapons>().CrossbowController;
    }

    public void ItemInfo()
    {
    }
    public string GetItemName()
    {
        return WeaponName;
    }
}
