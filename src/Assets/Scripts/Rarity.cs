/// <summary>
/// Rarity of parts, items and relics, lowest first. Common is the default (0).
/// </summary>
public enum Rarity
{
    Common,
    Uncommon,
    Rare,
    Legendary,
    Epic,
    EventOnly
}
