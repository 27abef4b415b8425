using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This asset is created from the Encounters menu, and each asset is one encounter.
/// </summary>
[CreateAssetMenu(fileName = "Encounter", menuName = "Encounters/GeneralEncounter")]
public class Encounter : ScriptableObject
{
    //List of human enemies for the encounter
    public List<GameObject> EncounterMonsters = new List<GameObject>();
}
