/*
 * Builds random body parts for a chosen rarity. Rarity fixes how many modifiers a part gets, and
 * each modifier is rolled from the part's location. Human parts get only Attributes modifiers and
 * are rerolled until their summed attributes pass a threshold. Demon parts get one of five special
 * modifiers, with doubled ranges when the modifier type matches the demon location.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomPartGenerator
{
    /// <summary>
    /// Modifier counts per rarity, read by BuildModifersForPart: Common gets 1 modifier and Epic
    /// gets 5.
    /// </summary>
    private int CommonModifers = 1;
    private int UncommonModifers = 2;
    private int RareModifers = 3;
    private int LegendaryModifers = 4;
    private int EpicModifers = 5;

    /// <summary>
    /// A part needs a total of attributes above 4 times one less than its modifier count.
    /// </summary>
    private int CurrentMaxTotalStatRollPerTier = 4;

    //prevents part from having only one stat
    public Part GeneratePartForLocation(Rarity rarity, PartLocation partLocation, bool DemonPart)
    {
        // Same flow as GenerateRandomPart but with a fixed location, and here the check runs for
        // demon parts too.
        Part GeneratedPart = new Part(partLocation.ToString(), "...", partLocation, BuildModifersForPart(rarity, partLocation, DemonPart));

        if (PartRaritySanityCheck(GeneratedPart))
        {
            return GeneratedPart;
        }

        // A failing roll discards the whole part and recurses, so any part returned has passed the
        // check.
        return GeneratePartForLocation(rarity, partLocation, DemonPart);
    }


    public Part GenerateRandomPart(Rarity PartRarity, bool DemonPart = false)
    {
        PartLocation NewPartLocation;

        if (!DemonPart)
        {
            NewPartLocation = GetRandomPartLocationHuman();
        }
        else
        {
            NewPartLocation = GetRandomPartLocationDemon();
        }

        Part GeneratedPart = new Part(NewPartLocation.ToString(), "...", NewPartLocation, BuildModifersForPart(PartRarity, NewPartLocation, DemonPart));

        // Only human parts are checked. Demon parts never get Attributes modifiers, as
        // GenerateRandomModifer shows, and are returned as first rolled.
        if (!DemonPart)
        {
            if (PartRaritySanityCheck(GeneratedPart))
            {
                return GeneratedPart;
            }
            else
            {
                return GenerateRandomPart(PartRarity, DemonPart);
            }
        }
        else
        {
            return GeneratedPart;
        }    
    }

    private bool PartRaritySanityCheck(Part ThisPart)
    {
        // Example: a Rare part has 3 modifiers, so it needs a total above 4 * 2 = 8. A Common part
        // needs only above 0, and an Epic part above 16.
        if (ThisPart.GetTotalAttributes() > CurrentMaxTotalStatRollPerTier * (ThisPart.PartModifiers.Count - 1))
        {
            return true;
        }

            return false;
    }


    private PartLocation GetRandomPartLocationHuman()
    {
        return (PartLocation)Random.Range(0, 5);

    }

    private PartLocation GetRandomPartLocationDemon()
    {
        //int range will exclude last index, you must go 1 higher than the max, which will exclude the human organs.
        return (PartLocation)Random.Range(5, 10);

    }


    private List<IModifier> BuildModifersForPart(Rarity RarityValue, PartLocation partLocation, bool Demonpart)
    {
        List<IModifier> NewModifiers = new List<IModifier>();
        int ModifiersToAdd = 0;
        switch (RarityValue)
        {
            case Rarity.Common:
                ModifiersToAdd = CommonModifers;
                break;
            case Rarity.Uncommon:
                ModifiersToAdd = UncommonModifers;
                break;
            case Rarity.Rare:
                ModifiersToAdd = RareModifers;
                break;
            case Rarity.Legendary:
                ModifiersToAdd = LegendaryModifers;
                break;
            case Rarity.Epic:
                ModifiersToAdd = EpicModifers;
                break;
            // An unknown rarity logs an error and leaves the count at 0, which gives a part with
            // an empty modifier list.
            default:
                Debug.LogError("Invalid rarity!");
                break;
        }

        for(int i = 0; i < ModifiersToAdd; i++)
        {
            NewModifiers.Add(GenerateRandomModifer(partLocation, Demonpart));
        }

        return NewModifiers;
    }

    private IModifier GenerateRandomModifer(PartLocation partLocation, bool DemonPart)
    {
        int IndexRange = 5;
        int RandomIndex = 0;
        float DemonModDampener = 2;

        // RandomIndex stays 0 for human parts, so they always get Attributes. Demon parts pick 1
        // to 5, since the max is exclusive, and never reach case 0.
        if (DemonPart)
        {
            RandomIndex = Random.Range(1, IndexRange + 1);
        }

        switch (RandomIndex)
        {
            //Always yields 1 attribute at least
            case 0:
                // Five attribute slots, passed in order to the Attributes constructor. The
                // location picks which slot gets the guaranteed 1 or 2 from the integer
                // Random.Range(1, 3).
                float[] Fillarray = new float[5];
                int[] IndexArray = new int[] { 0, 1, 2, 3, 4 };

                switch (partLocation)
                {
                    case PartLocation.Brain:
                        Fillarray[3] = Random.Range(1, 3);
                        break;
                    case PartLocation.Heart:
                        Fillarray[4] = Random.Range(1, 3);
                        break;
                    case PartLocation.Lung:
                        Fillarray[0] = Random.Range(1, 3);
                        break;
                    case PartLocation.Intestine:
                        Fillarray[2] = Random.Range(1, 3);
                        break;
                    case PartLocation.Liver:
                        Fillarray[1] = Random.Range(1, 3);
                        break;
                    // Any other location, such as a demon location passed to
                    // GeneratePartForLocation with DemonPart false, logs an error and keeps only
                    // the random slot below.
                    default:
                        Debug.LogError("Invalid part location!");
                        break;
                }

                //will yield 1-2 attributes.
                int RandIndex = IndexArray[Random.Range(0, IndexArray.Length)];
                Fillarray[RandIndex] = Random.Range(0, 3);

                return new Attributes(Fillarray[0], Fillarray[1], Fillarray[2], Fillarray[3], Fillarray[4]);
             
            case 1:
                // The DemonPart test is always true in cases 1 to 5, because only demon parts
                // reach them. Demon locations that don't match take the normal range.
                if (partLocation == PartLocation.DemonStomach && DemonPart)
                {
                    // The doubled range is 0.5 to 2, rounded to one decimal by scaling by 10,
                    // rounding and scaling back: 1.234 becomes 12.34, then 12, then 1.2.
                    return new Regen(Mathf.Round(Random.Range(DemonModDampener * 0.25f, DemonModDampener * 1) * 10.0f) * 0.1f);
                }
                else
                {
                    return new Regen(Mathf.Round(Random.Range(0.25f, 1) * 10.0f) * 0.1f);
                }
                
            case 2:
                if (partLocation == PartLocation.DemonTooth && DemonPart)
                {
                    return new Spike(Mathf.Round(Random.Range(DemonModDampener * 1f, DemonModDampener * 3) * 10.0f) * 0.1f);
                }
                else
                {
                    // Integer overload, so the spike is 1 or 2. The tooth branch gives 2.0 to 6.0
                    // in tenths.
                    return new Spike(Random.Range(1, 3));
                }
              
            case 3:
                if (partLocation == PartLocation.DemonFlesh && DemonPart)
                {
                    return new Armor(Mathf.Round(Random.Range(DemonModDampener * 1f, DemonModDampener * 3f) * 10.0f) * 0.1f);
                }
                else
                {
                    // Float overload with no rounding, so any value from 1 to 3.
                    return new Armor(Random.Range(1f, 3f));
                }

            case 4:
                if (partLocation == PartLocation.DemonHand && DemonPart)
                {
                    return new LifeSteal(Random.Range(DemonModDampener * 0.01f, DemonModDampener * 0.05f));
                }
                else
                {
                    // Not rounded, so the value keeps full precision. The demon hand range doubles
                    // to 0.02 to 0.1.
                    return new LifeSteal(Random.Range(0.01f, 0.05f));
                }

            case 5:
                if (partLocation == PartLocation.DemonEye && DemonPart)
                {
                    return new CriticalMulti(Mathf.Round(Random.Range(DemonModDampener * 0.05f, DemonModDampener * 0.3f) * 10.0f) * 0.1f);
                }
                else
                {
                    // Rounded to one decimal, so 0.27 becomes 0.3. The demon eye range is 0.1 to
                    // 0.6.
                    return new CriticalMulti(Mathf.Round(Random.Range(0.05f, 0.3f) * 10.0f) * 0.1f);
                }

            default:
                Debug.LogError("Failed to generate a modifier!");
                return null;
        }
    }
}
