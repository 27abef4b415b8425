/// <summary>
/// The kinds of work zombies can be assigned to in the work phase.
/// </summary>
public enum WorkType
{
    IronMine,
    Mining = IronMine,
    Farming,
    Recruit,
    Worship,
    Construct
}
