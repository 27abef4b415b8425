/*
 * Relic that adds a flat 5 to the work amount whenever the work type is Recruit. Other work types
 * pass through unchanged.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;

[System.Serializable]
public class FriendlyHatRelic : Relic
{



    public override string RelicName { get; } = "Relic_FriendlyHat";
    public override string RelicDescription { get; } = "Relic_FriendlyHatDescription";
    public override string IconName { get; } = "FriendlyHatIcon";
    /// <summary>
    /// There is no initializer, so this holds default(Rarity), the enum's zero value.
    /// </summary>
    public override Rarity RelicRarity { get; }
    public override int ItemCost { get; } = 75;






    public override string GetFlavorText()
    {

        return LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Relic_FriendlyHat_FlavorText").Value;
    }

    public override void OnWorkDone(ref int WorkAmount, WorkType ThisType)
    {

        if (ThisType == WorkType.Recruit)
        {

            // A flat bonus on the ref value; for example 12 becomes 17. No activation signal is
            // sent.
            WorkAmount = WorkAmount + 5;



        }

    }




}
