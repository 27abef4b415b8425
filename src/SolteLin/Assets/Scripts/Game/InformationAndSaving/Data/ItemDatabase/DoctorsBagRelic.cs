/*
 * Relic whose only effect is to raise the total parts figure computed for zombies by one. The
 * value comes in by ref, so the caller sees the higher count.
 */
using System;
using UnityEngine;
using UnityEngine.Localization.Settings;


[System.Serializable]
public class DoctorsBagRelic : Relic
{


    public override string RelicName { get; } = "Relic_DoctorsBag";
    public override string RelicDescription { get; } = "Relic_DoctorsBag_Description";
    public override string IconName { get; } = "DoctorsBag";
    public override Rarity RelicRarity { get; } = Rarity.Epic;
    public override int ItemCost { get; } = 320;



    public override string GetFlavorText()
    {

        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_DoctorsBag_FlavorText").Value;
        

    }

    public override void OnCalculateTotalPartsForZombies(ref int TotalParts)
    {
       
        // Adds to the value rather than overwriting it, so other adjustments to the same ref value
        // are kept; for example 4 becomes 5.
        TotalParts = TotalParts+1;

    }



    
}
