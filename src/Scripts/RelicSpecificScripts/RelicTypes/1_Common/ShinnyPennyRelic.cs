/*
 * Relic that pays one gold each time a player-controlled unit takes damage. It shows a gold popup,
 * counts the gold in StatGoldEarned and reports the activation; the damage amount itself is left
 * unchanged.
 */
using UnityEngine;

[System.Serializable]
public class ShinnyPennyRelic : Relic
{
    public override string RelicName { get; } = "Relic_ShinyPenny";
    public override string RelicDescription { get; } = "Relic_ShinyPenny_Description";
    public override Rarity RelicRarity { get; }
    public override string IconName { get; } = "ShinyPennyIcon";
    public override int ItemCost { get; } = 50;
    
    public override void OnDamageTaken(ref float DamageAmount, ICombat ThisMonster)
    {
        if (ThisMonster.GetIsPlayerControlled())
        {
            DataManager.Instance.UpdatePlayerGold(DataManager.Instance.GetCurrentGold()+ 1);
            BattleAreaController.Instance.DisplayGoldPopup(1);
            DataManager.Instance.PlayerData.StatGoldEarned++;
            GUIController.Instance.RelicActivated(this);
        }
    }
}
