/*
 * Relic that adds one to the total of available zombies whenever that total is calculated, without
 * a GUI alert. The count comes in by reference, so the caller sees the increase.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;

[System.Serializable]
public class CursedMaskRelic : Relic
{
    public override string RelicName { get; } = "Relic_CursedMask";
    public override string RelicDescription { get; } = "Relic_CursedMask_Description";
    public override string IconName { get; } = "CursedMask";
    public override int ItemCost { get; } = 180;

    public override string GetFlavorText()
    {
        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_CursedMask_FlavorText").Value;
    }

    public override void OnCalculateTotalAvailableZombies(ref int TotalAvailableZombies)
    {
        TotalAvailableZombies += 1;
    }
}
