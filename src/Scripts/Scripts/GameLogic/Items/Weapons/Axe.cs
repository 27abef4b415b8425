/*
 * Describes the axe as a melee weapon item with fixed stats and a Guid identity that persists
 * through Json.NET. It also provides hooks that show or hide a shared weapon tooltip and equip the
 * axe on a unit.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;
using UnityEngine.Localization.Settings;
[System.Serializable]
public class Axe : IWeapon, IItem
{
    [JsonProperty]
    private Guid _ItemID;
    public Guid ItemID
    {
        get
        {
            return _ItemID;
        }
    }

    [JsonConstructor]
    public Axe()
    {
        // Json.NET runs this constructor before it fills _ItemID from JSON, so ItemID is still
        // empty here and a new Guid is generated. A saved ID then overwrites it.
        _ItemID = ItemID == Guid.Empty ? Guid.NewGuid() : ItemID;
    }
    public float LifeSteal => 0;

    public string WeaponName => "Weapon_Axe";

    public string WeaponDescription => "Weapon_Axe_Description";

    public float AttacksPerSecond => 0.25f;

    public float DamageMultiplier => 5f;

    public bool IsMelee => true;

    public float Range => 2;

    public string RangeProjectilePrefab => null;

    public int IronCost => 200;

    public void Attack(ICombat target)
    {
        throw new System.NotImplementedException();
    }

    public void ClearTooltip()
    {
        // GameObject.Find only matches an active object named exactly "WeaponToolTIp". If none
        // exists it returns null, and the chained call throws NullReferenceException.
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
        // Resources.Load returns null if no sprite exists at this path under a Resources folder.
        return Resources.Load<Sprite>("GraphicalAssets/Weapons/Axe");

    }

    public Rarity GetRarity()
    {
        throw new System.NotImplementedException();
    }

    public void Init(UnitAI ThisUnit)
    {
       // The unit must carry an EquipableWeapons component. The axe uses the sword's animator
       // controller.
       ThisUnit.GetComponent<EquipableWeapons>().Axe.SetActive(true);
        ThisUnit.SpriteAnimator.runtimeAnimatorController = ThisUnit.GetComponent<EquipableWeapons>().SwordController;
    }

    public void ItemInfo()
    {
        throw new System.NotImplementedException();
    }
    public string GetItemName()
    {
        return WeaponName;
    }


}
