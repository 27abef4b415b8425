using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Localization;
/// <summary>
/// Hits harder than the basic sword (2.5x) but attacks slower, at 0.4 per second.
/// </summary>
[System.Serializable]
public class SwordRare : IWeapon, IItem
{

    [JsonProperty]
    private System.Guid _ItemID;
    public System.Guid ItemID => _ItemID;
    public string WeaponName => "Weapon_RareSword";
    public string WeaponDescription => "Weapon_RareSword_Description";
    public float AttacksPerSecond { get => .4f; }
    public float LifeSteal => 0;
    public float DamageMultiplier { get => 2.5f; }
    public bool IsMelee { get => true; }
    public float Range { get => 1; }
    public string RangeProjectilePrefab { get => null; }

    public int IronCost => 80;

    [JsonConstructor]
    public SwordRare()
    {
        // A fresh id is always made here. Json.NET overwrites it with the saved id on load.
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
        return Resources.Load<Sprite>("GraphicalAssets/Weapons/RareSword");
    }

    public Rarity GetRarity()
    {
        throw new System.NotSupportedException();
    }

    public void Init(UnitAI ThisUnit)
    {
        // Turns on its own model but shares SwordController with the other swords.
        ThisUnit.GetComponent<EquipableWeapons>().SwordRare.SetActive(true);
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
