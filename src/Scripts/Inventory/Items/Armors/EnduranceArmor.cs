/*
 * An armor item with fixed stats and localization keys, an ID saved by Json.NET, tooltips shown
 * and hidden through the scene's ArmorToolTip object, and a sprite swap that dresses a unit in
 * this armor.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.U2D.Animation;

public class EnduranceArmor : IArmor
{
    [JsonProperty]
    private Guid _ItemID;
    public Guid ItemID => _ItemID;
    public string ArmorName => "Armor_EnduranceArmor";
    public string ArmorDescription => "Armor_EnduranceArmor_Description";
    public float Armor => 4;
    public int IronCost => 140;
    public float SpeedAmount => 1;
    public float SpikeDamage => 0;
    public float DamageReduction => 0.25f;

    [JsonConstructor]
    public EnduranceArmor()
    {
        // ItemID reads _ItemID, which is still Guid.Empty at this point, so every construction
        // assigns a new Guid. During deserialization Json.NET then overwrites the [JsonProperty]
        // field with the saved ID.
        _ItemID = ItemID == Guid.Empty ? Guid.NewGuid() : ItemID;
    }

    public void ClearTooltip()
    {
        GameObject.Find("ArmorToolTip").GetComponent<ArmorToolTip>().background.gameObject.SetActive(false);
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
        return Resources.Load<Sprite>("GraphicalAssets/Armor/EnduranceArmorIcon");
    }

    public void Init(UnitAI ThisUnit)
    {
                    ThisUnit.SpriteAnimator.gameObject.GetComponent<SpriteResolver>().SetCategoryAndLabel("Zombies", "ZombieEnduranceArmor");
    }

    public string GetItemName()
    {
        return ArmorName;
    }
}
