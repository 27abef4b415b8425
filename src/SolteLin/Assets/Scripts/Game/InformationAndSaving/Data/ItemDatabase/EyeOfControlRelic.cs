/*
 * Relic that raises the computed total of available zombies by two through a ref hook. It has no
 * other effect and sends no activation signal.
 */
using System;
using UnityEngine;
using UnityEngine.Localization.Settings;


[System.Serializable]
public class EyeOfControlRelic : Relic
{


    public override string RelicName { get; } = "Relic_EyeOfControl";
    public override string RelicDescription { get; } = "Relic_EyeOfControl_Description";
    public override string IconName { get; } = "EyeOfControlIcon";
    public override Rarity RelicRarity { get; } = Rarity.Epic;
    public override int ItemCost { get; } = 220;



    public override string GetFlavorText()
    {

        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_EyeOfControl_FlavorText").Value;        

    }

    public override void OnCalculateTotalAvailableZombies(ref int TotalAvailableZombies)
    {
       
        // Added to whatever value arrives, so the caller's figure is kept; for example 3 becomes
        // 5.
        TotalAvailableZombies = TotalAvailableZombies + 2;

    }



    
}
