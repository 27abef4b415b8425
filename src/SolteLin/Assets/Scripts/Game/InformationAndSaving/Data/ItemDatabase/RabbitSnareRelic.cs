/*
 * Relic that adds a flat 15 to the work-phase bonus for farming work and signals activation. Other
 * work types are left unchanged.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;
public class RabbitSnareRelic : Relic
{



    public override string RelicName { get; } = "Relic_RabbitSnare";
    public override string RelicDescription { get; } = "Relic_RabbitSnareDescription";
    public override string IconName { get; } = "RabbitSnareIcon";
    public override Rarity RelicRarity { get; }
    public override int ItemCost { get; } = 65;






    public override void OnWorkPhaseBonus(ref int WorkAmount, WorkType ThisType)
    {

        if (ThisType == WorkType.Farming)
        {

            // For example, a farming bonus of 0 becomes 15.
            WorkAmount = WorkAmount + 15;

            GUIController.Instance.RelicActivated(this);

        }


    }


}
