/*
 * Melee weapon item with fixed stats, a 70 iron cost and an id kept in a JSON-serialized private
 * field. Init activates the unit's HookedKnife object and swaps in the dagger animator, and the
 * tooltip methods use the scene object named WeaponToolTIp.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Rendering;


[Serializable]
public class HookedKnife : IWeapon
{
    [JsonProperty]
    private Guid _ItemID;

    public Guid ItemID => _ItemID;

    public string WeaponName => "Weapon_HookedKnife";

    public string WeaponDescription => "Weapon_HookedKnife_Description";

    public float LifeSteal => 0.2f;

    public float AttacksPerSecond => 0.85f;

    public float DamageMultiplier => 0.6f;

    public float Range => 1.0f;

    public string RangeProjectilePrefab => null;

    public bool IsMelee => true;

    public int IronCost => 70;

    [JsonConstructor]
    public HookedKnife()
    {
        // On a new object the field is still empty, so a fresh id is made; Newtonsoft.Json fills
        // the [JsonProperty] field after this parameterless constructor runs, so a loaded knife
        // keeps its saved id.
        _ItemID = ItemID == Guid.Empty ? Guid.NewGuid() : ItemID;
    }

    public void Attack(ICombat target)
    {
        throw new NotImplementedException();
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
        return Resources.Load<Sprite>("GraphicalAssets/Weapons/HookedKnife");
    }

    public Rarity GetRarity()
    {
        throw new NotImplementedException();
    }

    public void Init(UnitAI ThisUnit)
    {
        // Expects the unit to carry an EquipableWeapons component.
        ThisUnit.GetComponent<EquipableWeapons>().HookedKnife.SetActive(true);
        ThisUnit.SpriteAnimator.runtimeAnimatorController = ThisUnit.GetComponent<EquipableWeapons>().DaggerController;
    }

    public void ItemInfo()
    {
        throw new NotImplementedException();
    }

    public string GetItemName()
    {
        return WeaponName;
    }
}
