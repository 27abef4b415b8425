/*
 * Relic that raises farming work by 15 percent, rounding up, and signals activation. Other work
 * types are left unchanged.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;
[System.Serializable]
public class PlowRelic : Relic
{



    public override string RelicName { get; } = "Relic_Plow";
    public override string RelicDescription { get; } = "Relic_Plow_Description";
    public override string IconName { get; } = "PlowIcon";
    public override Rarity RelicRarity { get; }
    public override int ItemCost { get; } = 140;







    public override void OnWorkDone(ref int WorkAmount, WorkType ThisType)
    {
        if (ThisType == WorkType.Farming)
        {

            float Amount = WorkAmount;



            // For example, 10 becomes 11.5 and CeilToInt makes it 12. Because of the rounding up,
            // any positive amount gains at least 1, while 0 stays 0.
            Amount = Amount * 1.15f;

            WorkAmount = Mathf.CeilToInt(Amount);

            GUIController.Instance.RelicActivated(this);

        }

    }

}
