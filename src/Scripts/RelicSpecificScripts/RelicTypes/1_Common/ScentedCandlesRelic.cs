/*
 * Relic that raises Worship work by 30 percent, rounding up.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ScentedCandlesRelic : Relic
{
    public override string RelicName { get; } = "Relic_ScentedCandles";
    public override string RelicDescription { get; } = "Relic_ScentedCandles_Description";
    public override Rarity RelicRarity { get; }
    public override string IconName { get; } = "ScentedCandlesIcon";
    public override int ItemCost { get; } = 95;
    
    public override void OnWorkDone(ref int WorkAmount, WorkType ThisType)
    {
        if (ThisType == WorkType.Worship)
        {
            // The amount is scaled as a float and then ceiled, so any positive amount rises by at
            // least one: 7 becomes 9.1 and then 10.
            float F_workModified = WorkAmount;
            F_workModified *= 1.3f;
            WorkAmount = Mathf.CeilToInt(F_workModified);
            GUIController.Instance.RelicActivated(this);
        }
    }
}
