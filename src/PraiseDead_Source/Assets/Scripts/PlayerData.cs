/*
 * A serializable save record for one run. It holds location and phase, resource counts with their
 * starting values, upgrade levels, daily flags, relic and item lists, work multipliers, monster
 * rosters and run statistics. Part.GetItemCost reads RitualLevel from it through DataManager.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class PlayerData
{
    // Game Info
    public GameLocation _GameLocation;
    public GamePhase _GamePhase;
    /// <summary>
    /// The inventory capacity is 48 slots unless it is changed elsewhere.
    /// </summary>
    public int MaxPlayerInventorySize = 48;


    // Resources
    public int Gold = 100; // Starting gold value
    public int Barricades = 6; // Starting barricades value
    public int Iron; //Starting iron for blacksmith
    public int Energy = 20; // Starting energy value
    public int NumberOfVillagers = 40; // Starting number of villagers value
    public int DayNumber = 1; // Starting day number
    public int Food = 120; // Starting food value
    public int SpellCharges = 3; // Starting spell charges value


    /// <summary>
    /// Upgrade levels start at 0, the int default.
    /// </summary>
    public int ShopUpgradeLevel;

    public int BlacksmithUpgradeLevel;

    public int WitchZombieNumberUpgradeLevel;

    public int WitchZombiePartsUpgradeLevel;

    public int RelicBearPurchases;
    public List<string> TodaysEncounter = new List<string>();
    public bool ChurchHasRefreshedForDay;
    public bool RelicRefreshedForTheDay;
    public bool BlackSmithHadRefreshedForDay;
    public bool DemonsAreEnraged;
    public bool DemonsForcedEnraged;
    public bool BossRound;
    /// <summary>
    /// A value of 6 or more adds 3 to every part's base cost in Part.GetItemCost.
    /// </summary>
    public int RitualLevel;

    /// <summary>
    /// SerializeReference lets Unity keep each entry's concrete subtype instead of only the
    /// declared type.
    /// </summary>
    [SerializeReference]
    public List<Relic> CollectedRelics = new List<Relic>();

    [SerializeReference]
    public List<Relic> ShopRelics = new List<Relic>();

    // Stats
    public int StatVillagersDied;
    public int StatBarricadesDestroyed;
    public int StatGoldEarned;
    public int StatDemonsKilled;
    public int StatGameDuration;
    public float StatElapsedTime;
    public int VillagersKilledInLastBattle;
    public int BarricadesDestroyedInLastBattle;

    /// <summary>
    /// Unity serializes interface-typed lists like these only when they are marked
    /// SerializeReference.
    /// </summary>
    [SerializeReference]
    public List<IItem> PlayerInventoryItems = new List<IItem>();

    [SerializeReference]
    public List<IItem> ChurchShopInventoryitems = new List<IItem>();

    [SerializeReference]
    public List<IItem> BlackSmithItems = new List<IItem>();

    [SerializeReference]
    public List<LockedSlot> LockedSlots = new List<LockedSlot>();

    public List<int> MineMultipliers = new List<int>();
    public List<int> FarmMultipliers = new List<int>();
    public List<int> RecruitMultipliers = new List<int>();
    public List<int> WorshipMultipliers = new List<int>();
    public List<int> ConstructionMultipliers = new List<int>();

    public List<Monster> AllAnimatedMosters = new List<Monster>();
    public List<Monster> AdventuringParty = new List<Monster>();
    public List<Monster> DestroyedMonsters = new List<Monster>();


    public int DemonologistTrade_HP;
    public float DemonologistTrade_Dmg;
    public int DemonologistTrade_MaxZombies;
    public bool Won;
    public Necromancer SelectedNecromancer;
    public bool WorkMultiHasRefreshedForDay;
    public string CurrentEventName;
    public List<string> CompletedEvents = new List<string>();
}
