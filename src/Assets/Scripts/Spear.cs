using Newtonsoft.Json;
using UnityEngine;
[System.Serializable]
public class Spear : IWeapon, IItem
{
    [JsonProperty]
    private System.Guid _ItemID;
    public System.Guid ItemID => _ItemID;
    public string WeaponName => "Weapon_Spear";
    public string WeaponDescription => "Weapon_Spear_Description";
    public float AttacksPerSecond { get => .5f; }
    public float DamageMultiplier { get => 1f; }
    public bool IsMelee { get => true; }
    public float Range { get => 2f; }
    public string RangeProjectilePrefab { get => null; }
    public float LifeSteal => 0f;

    public int IronCost => 40;

    [JsonConstructor]
    public Spear()
    {
        // _ItemID is still empty here, so a fresh id is always made. On load, Json.NET then
        // overwrites the field with the saved id.
        this._ItemID = ItemID == System.Guid.Empty ? System.Guid.NewGuid() : ItemID;

    }
   

    public void Attack(ICombat target)
    {
        throw new System.NotSupportedException();
    }

    public void ClearTooltip()
    {
        // GameObject.Find only returns active objects and matches the exact name, including the
        // "TIp" casing.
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
        // Resources.Load returns null if no sprite exists at this path.
        return Resources.Load<Sprite>("GraphicalAssets/Weapons/Spear");
    }

    public Rarity GetRarity()
    {
        throw new System.NotSupportedException();
    }

    public void Init(UnitAI ThisUnit)
    {
        // The unit must have EquipableWeapons. This turns on the spear model and swaps in its
        // animator controller.
        ThisUnit.GetComponent<EquipableWeapons>().Spear.SetActive(true);
        ThisUnit.SpriteAnimator.runtimeAnimatorController = ThisUnit.GetComponent<EquipableWeapons>().SpearController;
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
