using System.Linq;
using UnityEngine;

/// <summary>
/// Maps a part location to an icon sprite from Resources. Organ locations pick a random sprite from
/// their folder on each call, so the same part can get a different icon each time it is built or
/// loaded. Demon locations load one fixed sprite, and any other location gets null.
/// </summary>
public static class PraiseDeadHelper
{
    public static Sprite GetPartIcon(PartLocation ThisLocation)
    {
        if (ThisLocation == PartLocation.Brain)
        {
            Sprite[] PartIcons = Resources.LoadAll<Sprite>("GraphicalAssets/Brain/");
            // The integer Random.Range excludes its maximum, so the index runs from 0 to Count−1.
            // An empty folder gives Range(0,0) = 0, and indexing the empty array then throws.
            return PartIcons[Random.Range(0, PartIcons.Count())];
        }
        if (ThisLocation == PartLocation.Heart)
        {
            Sprite[] PartIcons = Resources.LoadAll<Sprite>("GraphicalAssets/Heart/");
            return PartIcons[Random.Range(0, PartIcons.Count())];
        }
        if (ThisLocation == PartLocation.Lung)
        {
            Sprite[] PartIcons = Resources.LoadAll<Sprite>("GraphicalAssets/Lungs/");
            return PartIcons[Random.Range(0, PartIcons.Count())];
        }
        if (ThisLocation == PartLocation.Intestine)
        {
            Sprite[] PartIcons = Resources.LoadAll<Sprite>("GraphicalAssets/Intestine/");
            return PartIcons[Random.Range(0, PartIcons.Count())];
        }
        if (ThisLocation == PartLocation.Liver)
        {
            Sprite[] PartIcons = Resources.LoadAll<Sprite>("GraphicalAssets/Liver/");
            return PartIcons[Random.Range(0, PartIcons.Count())];
        }

        if (ThisLocation == PartLocation.DemonEye)
        {
            // Resources.Load returns null if no sprite exists at this path.
            return Resources.Load<Sprite>("GraphicalAssets/DemonParts/DemonEye");
        }
        if (ThisLocation == PartLocation.DemonFlesh)
        {
            return Resources.Load<Sprite>("GraphicalAssets/DemonParts/DemonFlesh");
        }
        if (ThisLocation == PartLocation.DemonHand)
        {
            return Resources.Load<Sprite>("GraphicalAssets/DemonParts/DemonHand");
        }
        if (ThisLocation == PartLocation.DemonStomach)
        {
            return Resources.Load<Sprite>("GraphicalAssets/DemonParts/DemonStomach");
        }
        if (ThisLocation == PartLocation.DemonTooth)
        {
            return Resources.Load<Sprite>("GraphicalAssets/DemonParts/DemonTooth");
        }
        // Locations not matched above fall through to null, which Part then stores as its Icon.
        return null;
    }
}
