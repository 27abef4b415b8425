/// <summary>
/// Where a part goes. Human organs are 0-4, demon parts 5-9 (RandomPartGenerator relies on it).
/// </summary>
public enum PartLocation
{
    Brain,
    Heart,
    Lung,
    Intestine,
    Liver,
    DemonStomach,
    DemonTooth,
    DemonFlesh,
    DemonHand,
    DemonEye
}
