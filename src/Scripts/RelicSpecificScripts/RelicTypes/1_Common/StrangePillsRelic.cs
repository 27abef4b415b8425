/*
 * Relic that, when a player-controlled unit dies, makes one random enemy lose life equal to the
 * dead unit's Constitution.
 */
using UnityEngine;

[System.Serializable]
public class StrangePillsRelic : Relic
{
    public override string RelicName { get; } = "Relic_StrangePills";
    public override string RelicDescription { get; } = "Relic_StrangePills_Description";
    public override Rarity RelicRarity { get; }
    public override string IconName { get; } = "StrangePillsIcon";
    public override int ItemCost { get; } = 165;
    
    public override void OnDeath(ICombat UnitThatDied, ref bool PreventsDeath)
    {
        if (UnitThatDied.GetIsPlayerControlled())
        {
            // Integer Random.Range excludes the maximum, so the index runs from 0 to Count minus
            // 1. The picked GameObject must carry a UnitAI component.
            BattleAreaController.Instance.AllEnemyUnits[Random.Range(0,BattleAreaController.Instance.AllEnemyUnits.Count)].GetComponent<UnitAI>().LoseLife(UnitThatDied.GetStats().Constitution, null);
            GUIController.Instance.RelicActivated(this);
        }
    }
}
