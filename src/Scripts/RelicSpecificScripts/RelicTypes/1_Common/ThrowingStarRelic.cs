/// <summary>
/// Rare relic that makes an enemy unit lose 5 life each time it dodges and reports the activation.
/// Dodges by player-controlled units do nothing.
/// </summary>
[System.Serializable]
public class ThrowingStarRelic : Relic
{
    public override string RelicName { get; } = "Relic_ThrowingStar";
    public override string RelicDescription { get; } = "Relic_ThrowingStar_Description";
    public override Rarity RelicRarity { get; } = Rarity.Rare;
    public override string IconName { get; } = "ThrowingStar";
    public override int ItemCost { get; } = 160;
    
    public override void OnDodge(ICombat UnitThatDodged, float Damage)
    {
        if (UnitThatDodged.GetIsPlayerControlled() == false)
        {
            UnitThatDodged.LoseLife(5, null);
            GUIController.Instance.RelicActivated(this);
        }
    }
}
