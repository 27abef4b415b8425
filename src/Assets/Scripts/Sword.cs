using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Localization;
/// <summary>
/// Basic melee sword: 0.5 attacks per second, a 2x damage multiplier and range 1.
/// </summary>
[System.Serializable]
public class Sword : IWeapon, IItem
{
  
    [JsonProperty]
    private System.Guid _ItemID;
    public System.Guid ItemID => _ItemID;
    public string WeaponName => "Weapon_BasicSword";
    public string WeaponDescription => "Weapon_BasicSword_Description";
    public float AttacksPerSecond { get => .5f; }
    public float LifeSteal => 0;
    public float DamageMultiplier { get => 2f; }
    public bool IsMelee { get => true; }
    public float Range { get => 1; }
    public string RangeProjectilePrefab { get => null; }

    public int IronCost => 30;

    [JsonConstructor]
    public Sword()
    {
        // A fresh id is always made here. On load, Json.NET overwrites it with the saved id.
        this._ItemID = ItemID == System.Guid.Empty ? System.Guid.NewGuid() : ItemID;

    }

    public void Attack(ICombat target)
    {
        throw new System.NotSupportedException();
    }

    public void ClearTooltip()
    {
        // Needs an active object named exactly "WeaponToolTIp", including the casing.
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
        return Resources.Load<Sprite>("GraphicalAssets/Weapons/BasicSword");
    }

    public Rarity GetRarity()
    {
        throw new System.NotSupportedException();
    }

    public void Init(UnitAI ThisUnit)
    {
        // The unit must have EquipableWeapons. This turns on the sword model and sets the shared
        // sword animator.
        ThisUnit.GetComponent<EquipableWeapons>().Sword.SetActive(true);
        ThisUnit.SpriteAnimator.runtimeAnimatorController = ThisUnit.GetComponent<EquipableWeapons>().SwordController;
    }

    public void ItemInfo()
    {
        throw new System.NotSupportedException();
    }

    public string GetItemName()
    {
        return WeaponName;
    }
}
