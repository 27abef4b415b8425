/*
 * Relic that adds a flat 10 to the work-phase bonus for worship work and signals activation. Other
 * work types are left unchanged.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;

public class GrimoireRelic : Relic
{



    public override string RelicName { get; } = "Relic_Grimoire";
    public override string RelicDescription { get; } = "Relic_Grimoire_Description";
    public override string IconName { get; } = "GrimoireRelicIcon";
    public override Rarity RelicRarity { get; }
    public override int ItemCost { get; } = 110;






    public override void OnWorkPhaseBonus(ref int WorkAmount, WorkType ThisType)
    {

        if (ThisType == WorkType.Worship)
        {

            // For example, a worship bonus of 6 becomes 16.
            WorkAmount = WorkAmount + 10;

            



            GUIController.Instance.RelicActivated(this);
        }

        


    }


}
