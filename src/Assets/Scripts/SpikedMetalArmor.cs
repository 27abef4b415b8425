using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Armor item priced in iron. It adds spike damage and damage reduction, and gives a speed amount
/// of 1.
/// </summary>
public class SpikedMetalArmor : IArmor, IItem
{
    [JsonProperty]
    private System.Guid _ItemID;
    public System.Guid ItemID => _ItemID;
    public string ArmorName => "Armor_SpikedMetalArmor";

    public string ArmorDescription => "Armor_SpikedMetalArmor_Description";

    public float Armor => 5; 

    public int IronCost => 100;

    public float SpeedAmount => 1;
    public float SpikeDamage => 3f;
    public float DamageReduction => .1f;

    [JsonConstructor]
    public SpikedMetalArmor()
    {
        
        // A fresh id is always made here. Json.NET replaces it with the saved id when loading.
        this._ItemID = ItemID == System.Guid.Empty ? System.Guid.NewGuid() : ItemID;
    }

    public void ClearTooltip()
    {
        // Needs an active scene object named exactly "ArmorToolTip".
        GameObject.Find("ArmorToolTip").GetComponent<ArmorToolTip>().background .gameObject.SetActive(false);
    }

    public void DisplayTooltip()
    {
        GameObject.Find("ArmorToolTip").GetComponent<ArmorToolTip>().InitTooltipForArmor(this);
    }

    public int GetItemCost()
    {
        return IronCost;
    }

    public Sprite GetItemIcon()
    {
        return Resources.Load<Sprite>("GraphicalAssets/Armor/SpikedMetalArmorIcon");
    }

    public Rarity GetRarity()
    {
        throw new System.NotSupportedException();
    }

    public void Init(UnitAI ThisUnit)
    {
        // The animator's object must carry a SpriteResolver, and the "Zombies" category must
        // contain this label.
        ThisUnit.SpriteAnimator.gameObject.GetComponent<UnityEngine.U2D.Animation.SpriteResolver>().SetCategoryAndLabel("Zombies", "ZombieArmorSpiked");
    }

    public string GetItemName()
    {
        return ArmorName;
    }
}
