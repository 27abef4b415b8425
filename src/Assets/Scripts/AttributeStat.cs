/// <summary>
/// The stats parts and zombies can be sorted by.
/// </summary>
public enum AttributeStat
{
    Strength,
    Dexterity,
    Constitution,
    Endurance,
    Luck,
    HP
}
