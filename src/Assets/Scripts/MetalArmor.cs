/*
 * Describes a metal armor item: fixed armor, speed and damage-reduction values, an iron cost, and
 * a Guid identity that survives saving. Its tooltip is shown and hidden through the scene object
 * named ArmorToolTip. Init swaps the sprite of the unit the armor is applied to.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;
using UnityEngine.U2D.Animation;

public class MetalArmor : IArmor
{
    [JsonProperty]
    private Guid _ItemID; //Just set it when we create it;


    /// <summary>
    /// Sets the item ID we need when we reconstruct the 
    /// Json into a .Net object
    /// </summary>
    [JsonConstructor]
    public MetalArmor()
    {
        // During construction ItemID reads the still-empty _ItemID, so a new Guid is always made
        // here. When loading, Json.NET then writes the saved id into _ItemID through its
        // JsonProperty attribute.
        _ItemID = ItemID == Guid.Empty ? Guid.NewGuid() : ItemID;
    }


    public Guid ItemID => _ItemID;

    public string ArmorName => "Armor_MetalArmor";

    public string ArmorDescription => "Armor_MetalArmor_Description";
    public float Armor => 3;

    public int IronCost => 40;

    public float SpeedAmount => 1;

    public float SpikeDamage => 0;

    public float DamageReduction => 0.05f;

    public void ClearTooltip()
    {
        // GameObject.Find searches by name on each call and finds only active objects, so an
        // active object named ArmorToolTip is required.
        GameObject ToolTipArmor = GameObject.Find("ArmorToolTip");
        ArmorToolTip tooltip = ToolTipArmor.GetComponent<ArmorToolTip>();
        tooltip.background.gameObject.SetActive(false);
    }

    public void DisplayTooltip()
    {
        GameObject ToolTipArmor = GameObject.Find("ArmorToolTip");
        ArmorToolTip tooltip = ToolTipArmor.GetComponent<ArmorToolTip>();
        tooltip.InitTooltipForArmor(this);
    }

    public int GetItemCost()
    {
        return IronCost;
    }

    public Sprite GetItemIcon()
    {
        return Resources.Load<Sprite>("GraphicalAssets/Armor/MetalArmorIcon");
    }

    public void Init(UnitAI ThisUnit)
    {
        // Switches the unit's SpriteResolver to the ZombieArmor label in the Zombies category.
        ThisUnit.SpriteAnimator.gameObject.GetComponent<SpriteResolver>().SetCategoryAndLabel("Zombies", "ZombieArmor");
    }

    public string GetItemName()
    {
        return ArmorName;
    }
}
