/// <summary>
/// The place the player is in (saved in PlayerData._GameLocation).
/// </summary>
public enum GameLocation
{
    MainMenu,
    Town,
    Church,
    Lab,
    BattleArea,
    Witch,
    BlackSmith,
    Demonologist,
    WorkScene,
    Gate
}
