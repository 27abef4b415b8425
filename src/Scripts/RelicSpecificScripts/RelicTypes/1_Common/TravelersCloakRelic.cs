/// <summary>
/// Rare relic that gives player-controlled units 0.1 extra dodge before each combat, without
/// reporting an activation. Enemy units get nothing.
/// </summary>
[System.Serializable]
public class TravelersCloakRelic : Relic
{
    public override string RelicName { get; } = "Relic_TravelersCloak";
    public override string RelicDescription { get; } = "Relic_TravelersCloak_Description";
    public override Rarity RelicRarity { get; } = Rarity.Rare;
    public override string IconName { get; } = "TravelersCloak";
    public override int ItemCost { get; } = 220;
    
    public override void PreCombat(ICombat ThisMonster)
    {
        if (ThisMonster.GetIsPlayerControlled())
            ThisMonster.AddMoreDodge(0.1f);
    }
}
