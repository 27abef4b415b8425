/*
 * Relic that raises mining work by 20 percent, rounding up, and signals activation. Other work
 * types are left unchanged.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;
[System.Serializable]
public class MiningPickRelic : Relic
{



    public override string RelicName { get; } = "Relic_MiningPick";
    public override string RelicDescription { get; } = "Relic_MiningPick_Description";
    public override string IconName { get; } = "MiningPickIcon";
    public override Rarity RelicRarity { get; }
    public override int ItemCost { get; } = 90;







    public override void OnWorkDone(ref int WorkAmount, WorkType ThisType)
    {
        if (ThisType == WorkType.Mining)
        {

            // Copied into a float so the multiplication keeps its fraction until rounding.
            float Amount = WorkAmount;


            
            Amount = Amount * 1.20f;

            // Rounds up, so 7 becomes 8.4 and then 9.
            WorkAmount = Mathf.CeilToInt(Amount);

            GUIController.Instance.RelicActivated(this);

        }

    }

}
