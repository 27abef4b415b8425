/// <summary>
/// Relic that, before combat, lowers each enemy unit's MonsterAttackSpeedBuffEffect by 0.2 and
/// reports the activation; player units are skipped.
/// </summary>
[System.Serializable]
public class StrangeIdolRelic : Relic
{
    public override string RelicName { get; } = "Relic_StrangeIdol";
    public override string RelicDescription { get; } = "Relic_StrangeIdol_Description";
    public override Rarity RelicRarity { get; }
    public override string IconName { get; } = "StrangeIdol";
    public override int ItemCost { get; } = 130;

    public override void PreCombat(ICombat ThisMonster)
    {
        if (!ThisMonster.GetIsPlayerControlled())
        {
            // The value is subtracted, not set, so each PreCombat call on the same monster lowers
            // it again.
            ThisMonster.GetMonster().MonsterAttackSpeedBuffEffect -= 0.2f;
            GUIController.Instance.RelicActivated(this);
        }
    }
}
