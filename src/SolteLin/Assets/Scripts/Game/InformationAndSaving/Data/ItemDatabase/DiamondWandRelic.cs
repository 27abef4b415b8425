/*
 * Relic that gives the player two extra spell charges at the start of each new day. Its display
 * strings are looked up by key in the PraiseDead_Localization table.
 */
using System;
using UnityEngine;
using UnityEngine.Localization.Settings;


[System.Serializable]
public class DiamondWandRelic : Relic
{

    public override string RelicName { get; } = "Relic_DiamondWand";
    public override string RelicDescription { get; } = "Relic_DiamondWand_Description";
    public override string IconName { get; } = "DiamondWandIcon";
    public override Rarity RelicRarity { get; } = Rarity.Epic;
    public override int ItemCost { get; } = 250;



    public override string GetFlavorText()
    {

        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_DiamondWand_FlavorText").Value;
        

    }

    public override void OnNewDay()
    {

        // Adds to the stored charge count rather than setting it, so charges already held stay in
        // the new total.
        DataManager.Instance.PlayerData.SpellCharges += 2;
        GUIController.Instance.RelicActivated(this);

    }




}
