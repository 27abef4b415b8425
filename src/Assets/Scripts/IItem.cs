using System;
using UnityEngine;

/// <summary>
/// Anything that can sit in an inventory slot: parts, relics, weapons, armor and workers.
/// </summary>
public interface IItem
{
    Guid ItemID { get; }

    void DisplayTooltip();

    void ClearTooltip();

    int GetItemCost();

    Sprite GetItemIcon();

    //Items without a rarity of their own (MetalArmor, EnduranceArmor) are Common
    Rarity GetRarity() => Rarity.Common;

    string GetItemName();
}
