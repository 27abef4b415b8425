using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// A light armor. Its speed amount of 1.2 is traded for low armor (2) and no reduction or spikes.
/// </summary>
public class SwiftArmor : IArmor, IItem
{
    [JsonProperty]
    private System.Guid _ItemID;
    public System.Guid ItemID => _ItemID;
    public string ArmorName => "Armor_SwiftArmor";

    public string ArmorDescription => "Armor_SwiftArmor_Description";

    public float Armor => 2; 

    public int IronCost => 120;

    public float DamageReduction => 0;

    public float SpeedAmount => 1.2f;
    public float SpikeDamage => 0f;

    [JsonConstructor]
    public SwiftArmor()
    {
        
        // The new id is replaced by the saved one when Json.NET loads this item.
        this._ItemID = ItemID == System.Guid.Empty ? System.Guid.NewGuid() : ItemID;
    }

    public void ClearTooltip()
    {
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
        return Resources.Load<Sprite>("GraphicalAssets/Armor/SwiftArmorIcon");
    }

    public Rarity GetRarity()
    {
        throw new System.NotSupportedException();
    }

    public void Init(UnitAI ThisUnit)
    {
        // Needs a SpriteResolver with the "ZombieArmorSwift" label in the "Zombies" category.
        ThisUnit.SpriteAnimator.gameObject.GetComponent<UnityEngine.U2D.Animation.SpriteResolver>().SetCategoryAndLabel("Zombies", "ZombieArmorSwift");
    }

    public string GetItemName()
    {
        return ArmorName;
    }
}
