/// <summary>
/// The phase of the day (saved in PlayerData._GamePhase).
/// </summary>
public enum GamePhase
{
    Town,
    Work,
    Combat
}
