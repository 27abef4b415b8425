/*
 * Holds one body-part item. Its modifiers are added into a stat total at construction, and the
 * modifier count sets the rarity; both feed the shop price. A Guid identifies the part across JSON
 * saves. The icon is not saved, so it is fetched again after loading. DisplayTooltip and
 * ClearTooltip pass the part to the tooltip objects found by name in the scene.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Part : IItem
{
    [Newtonsoft.Json.JsonProperty]
    private System.Guid _ItemID;

    public System.Guid ItemID
    {
        get { return _ItemID; }
    }
    public string Name;
    public string Description;

    [SerializeReference]
    public List<IModifier> PartModifiers = new List<IModifier>();

    public PartLocation Location;
    public Rarity Rarity;

    [Newtonsoft.Json.JsonIgnore]
    public Sprite Icon;
    public Stats TotalAttributeStats;


    [Newtonsoft.Json.JsonConstructor]
    public Part()
    {
        this.Icon = GetItemIcon();
        // At this point the field is still empty, so a new Guid is made. When loading from JSON,
        // Newtonsoft then overwrites the field with the saved ID.
        this._ItemID = ItemID == System.Guid.Empty ? System.Guid.NewGuid() : ItemID;
    }

    [System.Runtime.Serialization.OnDeserialized]
    private void OnDeserialized(System.Runtime.Serialization.StreamingContext Context)
    {
        this.Icon = GetItemIcon(); // the location is only known once the saved fields are read
    }

    public Part(string NameOfPart, string DescriptionOfPart, PartLocation PartLocation, List<IModifier> Modifiers)
    {
        _ItemID = System.Guid.NewGuid();
        Name = NameOfPart;
        Description = DescriptionOfPart;
        Location = PartLocation;
        // The caller's list is stored by reference, not copied.
        PartModifiers = Modifiers;
        this.Icon = GetItemIcon();
        // Totals start at zero so that CalculateTotalStats can let each modifier add into them.
        TotalAttributeStats = new Stats(0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f);
        CalculateTotalStats();
        CalculateRarity();
    }

    public int GetTotalAttributes()
    {
        // Five attributes count once, and the others are weighted before the cast truncates. For
        // example, Constitution 2, Strength 3 and CritMulti 0.5 give 2+3+5 = 10.
        return (int)(TotalAttributeStats.Constitution + TotalAttributeStats.Strength + TotalAttributeStats.Luck + TotalAttributeStats.Dexterity + TotalAttributeStats.Endurance
         + TotalAttributeStats.CritMulti * 10 + TotalAttributeStats.Regeneration * 5 + TotalAttributeStats.SpikeDamage * 3 + TotalAttributeStats.LifeSteal * 1);
    }

    public int GetItemCost()
    {
        int cost = GetTotalAttributes();

        // For example, a total of 10 at RitualLevel 6 becomes 13, and a Rare part then costs 13×3
        // = 39.
        if (DataManager.Instance.PlayerData.RitualLevel >= 6)
        {
            cost += 3;
        }

        switch (Rarity)
        {
            case Rarity.Common:
                return cost;
            case Rarity.Uncommon:
                return cost * 2;
            case Rarity.Rare:
                return cost * 3;
            case Rarity.Legendary:
                return cost * 4;
            case Rarity.Epic:
                return cost * 5;
            default:
                // A rarity not listed above is priced at 999.
                return 999;
        }
    }

    public Sprite GetItemIcon()
    {
        return PraiseDeadHelper.GetPartIcon(Location);
    }

    public Rarity GetRarity()
    {
        return Rarity;
    }

    /// <summary>
    /// Counts of one to five map to Common through Epic in order. Any other count leaves Rarity at
    /// the value it already has.
    /// </summary>
    private void CalculateRarity()
    {
        if (this.PartModifiers.Count == 1)
        {
            Rarity = Rarity.Common;
        }
        if (this.PartModifiers.Count == 2)
        {
            Rarity = Rarity.Uncommon;
        }
        if (this.PartModifiers.Count == 3)
        {
            Rarity = Rarity.Rare;
        }
        if (this.PartModifiers.Count == 4)
        {
            Rarity = Rarity.Legendary;
        }
        if (this.PartModifiers.Count == 5)
        {
            Rarity = Rarity.Epic;
        }
    }

    public void ItemInfo()
    {
        Debug.Log("Name:" + this.Name);
    }

    public void DisplayTooltip()
    {
        // Scene objects named PartTooltip and TextToolTip must exist. The plain text tooltip is
        // hidden so that only the part panel shows.
        GameObject.Find("PartTooltip").GetComponent<PartToolTip>().InitTooltipForPart(this);
        GameObject.Find("TextToolTip").GetComponent<TextToolTip>().background.gameObject.SetActive(false);
    }

    public void ClearTooltip()
    {
        GameObject.Find("PartTooltip").GetComponent<PartToolTip>().ToolTip.SetActive(false);
    }

    private void CalculateTotalStats()
    {
        foreach (var modifier in this.PartModifiers)
        {
            // The ref argument lets each modifier change TotalAttributeStats in place.
            modifier.ApplyModifier(ref this.TotalAttributeStats);
        }
    }

    public string GetItemName()
    {
        // Returns the location's enum name, not Name.
        return Location.ToString();
    }
}
