/*
 * Holds the player's save state as a singleton that persists across scenes. Init either loads the
 * JSON save or builds a new game from the necromancer selection, then runs the fade and game-state
 * setup in a fixed order. The many small methods edit lists and counters on PlayerData, some also
 * pushing the new value to the GUI, and the cost getters derive prices from upgrade levels. Saving
 * writes all of PlayerData with embedded type names, and loading first checks every $type entry
 * against an allowed set before deserializing.
 */
using MEC;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Localization.Settings;
using Debug = UnityEngine.Debug;

public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Replaced as a whole by Load and by a new game in Init, so any reference held to the old
    /// object goes stale.
    /// </summary>
    public PlayerData PlayerData;
    public GameData GameData;

    /// <summary>
    /// Set by the first DataManager to wake; any later copy destroys itself.
    /// </summary>
    public static DataManager Instance { get; private set; }

    // make sure there's a null check on the instance before you access it.
    private string file = "PlayerSave.json";

    private void Awake()
    {
        if (Instance == null)
        { 
            Instance = this;
            // Keeps this object, and PlayerData with it, alive across scene loads.
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            // Removing any later copy keeps Instance pointing at one object for the whole run.
            Destroy(gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
/// <summary>
/// Gets called on new game from main menu
/// </summary>
    public IEnumerator<float> Init()
    {
        Debug.Log("Trying to find save file at location: " + GetFilePath(file));
        // An existing save goes through Load. Otherwise a fresh game is built and saved before the
        // shared setup below.
        if (File.Exists(GetFilePath(file)))
        {
            Debug.Log("Save exists, load file!");
            Load();
        }
        else
        {
            Debug.Log("Unable to find save file!");
            PlayerData = new PlayerData();
            PlayerData._GamePhase = GamePhase.Town;
            PlayerData._GameLocation = GameLocation.Town;
            // Reads the necromancer chosen on the selection panel, so that panel must exist when a
            // new game starts. Its two starting relics become the first collected relics.
            PlayerData.SelectedNecromancer = NecromancerSelection.Instance.NecroPanel.CurrentNecro;

            //Get necro passives
            PlayerData.CollectedRelics.Add(PlayerData.SelectedNecromancer.StartingRelic1);
            PlayerData.CollectedRelics.Add(PlayerData.SelectedNecromancer.StartingRelic2);

            PlayerData.RitualLevel = NecromancerSelection.Instance.RitualLevel;
            //apply ritual level in options
            OptionsMenuController.Instance.PlayerGameSettings.RitualLevelSelected = PlayerData.RitualLevel;
            // Ritual level 8 or higher starts the run with one spell charge fewer than
            // PlayerData's default.
            if (PlayerData.RitualLevel >= 8) { PlayerData.SpellCharges -= 1; }

            Instance.PlayerData.DemonsAreEnraged = false;
            // Every monster in GameManager's list gets its spawn flag reset for the new run.
            foreach (GameObject Monster in GameManager.Instance.AllMonsters)
            {
                //reset spawn ability
                Monster.GetComponent<UnitAI>().CanSpawn = true;
            }
            // Today's encounter is created before the first Save so it is stored with the new
            // game.
            GameManager.Instance.CreateTodaysEncounter();
            Save();
            OptionsMenuController.Instance.SaveSettings();
        }
        // Everything from here runs on both paths and waits on each MEC coroutine in turn. The
        // screen fades out, day events load and the saved state is applied. Only after that are
        // the GUI, game data and relics refreshed, and then the screen fades back in.
        yield return Timing.WaitUntilDone(Timing.RunCoroutine(FadeCanvas.Instance._FadeOut()));
        GameManager.Instance.LoadllDayEventsIntoList();
        yield return Timing.WaitUntilDone(GameManager.Instance._SetGameToSavedState());
        GUIController.Instance.RefreshToolbarGUI();
        GameData.LoadAllGameData();
        GameManager.Instance.LoadAllRelicsIntoList();
        yield return Timing.WaitUntilDone(Timing.RunCoroutine(FadeCanvas.Instance._FadeIn()));

    }
    public void RemoveItemFromBlackSmithInventory(IItem ThisItem)
    {
        // First throws if no item has a matching ItemID. Because the match is by id, the stored
        // instance is removed even when ThisItem is a different object with the same id.
        PlayerData.BlackSmithItems.Remove(PlayerData.BlackSmithItems.First(x => x.ItemID == ThisItem.ItemID));
    }
    public void AddItemFromBlackSmithInventory(IItem ThisItem)
    {
        PlayerData.BlackSmithItems.Add(ThisItem);
    }
    public void RemoveItemFromChurchInventory(IItem ThisItem)
    {
        // Every church item and the argument must be a Part, or the cast throws. As in the other
        // removals, the match is by ItemID.
        PlayerData.ChurchShopInventoryitems.Remove(PlayerData.ChurchShopInventoryitems.Cast<Part>().First(x => x.ItemID == ((Part)ThisItem).ItemID));
    }
    public void RemoveItemRelicShop(Relic ThisItem)
    {
        PlayerData.ShopRelics.Remove(ThisItem);
    }
    public void AddItemToChurchInventory(IItem ThisItem)
    {
        PlayerData.ChurchShopInventoryitems.Add(ThisItem);
    }
    public void AddItemToPlayerInventory(IItem ThisItem)
    { 
        PlayerData.PlayerInventoryItems.Add(ThisItem);
    }
    public void RemoveItemFromPlayerInventory(IItem ThisItem)
    {
        PlayerData.PlayerInventoryItems.Remove(PlayerData.PlayerInventoryItems.First(x => x.ItemID == ThisItem.ItemID));
    }
    /// <summary>
    /// Checks total zombies player controls + relics which add to hitnum
    /// </summary>
    public int GetTotalZombiesPlayerCanControl()
    {
        // Starts from a base of four, lets each collected relic change the count through its ref
        // hook, and adds the demonologist trade bonus last. For example, one relic adding 1 and a
        // trade bonus of 2 give 4 + 1 + 2 = 7.
        int ZombiesControlled = 4;
        foreach (Relic rel in PlayerData.CollectedRelics)
        {
            rel.OnCalculateTotalAvailableZombies(ref ZombiesControlled);
        }
        ZombiesControlled += Instance.PlayerData.DemonologistTrade_MaxZombies;
        return ZombiesControlled;
    }
    /// <summary>
    /// Gold, villagers and food also refresh their GUI counters; iron, barricades and energy below
    /// only store the value.
    /// </summary>
    public void UpdatePlayerGold(int AmountToUpdateTo)
    {
        PlayerData.Gold = AmountToUpdateTo;
        GUIController.Instance.UpdateGoldGUI(PlayerData.Gold);
    }
    public void UpdateVillagers(int AmountToUpdateTo)
    {
        PlayerData.NumberOfVillagers = AmountToUpdateTo;
        GUIController.Instance.UpdateVillagerGUI(PlayerData.NumberOfVillagers);
    }
    public void UpdateFood(int AmountToUpdateTo)
    {
        PlayerData.Food = AmountToUpdateTo;
        GUIController.Instance.UpdateFoodGUI(PlayerData.Food);
    }
    public void UpdateIron(int AmountToUpdateTo)
    {
        PlayerData.Iron = AmountToUpdateTo;
    }
    public void UpdateBarricades(int AmountToUpdateTo)
    {
        PlayerData.Barricades = AmountToUpdateTo;
    }
    public void UpdateEnergy(int AmountToUpdateTo)
    {
        PlayerData.Energy = AmountToUpdateTo;
    }
    public int GetNextBlacksmithShopUpgradeCost()
    {
        // The cost is linear in the level: level 0 costs 50 and level 2 costs 100.
        return 50 + (25 * PlayerData.BlacksmithUpgradeLevel);
    }
    public int GetNextChurchShopUpgradeCost()
    {
        // From ritual level 5 both the base and the step rise. At shop level 2 this gives 40 + 70
        // = 110 instead of 25 + 50 = 75.
        if (Instance.PlayerData.RitualLevel >= 5)
        {
            return 40 + (35 * PlayerData.ShopUpgradeLevel);
        }
        else 
        { 
            return 25 + (25 * PlayerData.ShopUpgradeLevel); 
        }
    }
    public int GetNextWitchZombieUpgradeCost()
    {
        return 100 + (25 * PlayerData.WitchZombieNumberUpgradeLevel);
    }
    public int GetNextRelicBearPurchase()
    {
        // The price climbs by 10 per bear purchase, so after three purchases the next costs 80.
        return 50 + (10 * PlayerData.RelicBearPurchases);
    }
    public int GetNextWitchPartsUpgradeCost()
    {
        // Level 1 costs 200 + 100 = 300.
        return 200 + (100 * PlayerData.WitchZombiePartsUpgradeLevel);
    }
    public int GetCurrentGold()
    {
        return PlayerData.Gold;
    }
    public void AddRelicToCollection(Relic ThisRelic)
    {
        PlayerData.CollectedRelics.Add(ThisRelic);
    }
    public void RemoveMonsterFromDestroyedList(Monster ThisMonster)
    {
        PlayerData.DestroyedMonsters.Remove(ThisMonster);
    }
    public void AddMonsterToDestroyedList(Monster ThisMonster)  
    {
        PlayerData.DestroyedMonsters.Add(ThisMonster);
    }
    public void AddMonsterToPlayerRoster(Monster ThisMonster)
    {
        PlayerData.AllAnimatedMosters.Add(ThisMonster);
    }
    public void RemoveMonsterFromPlayerRoster(Monster ThisMonster)
    {
        PlayerData.AllAnimatedMosters.Remove(ThisMonster);
    }
    public void AddMonsterToAdventuringParty(Monster ThisMonster)
    {
        PlayerData.AdventuringParty.Add(ThisMonster);
        // This is the only roster change that saves at once; the other add and remove methods
        // leave saving to their callers.
        Save();
    }
    public void RemoveMonsterFromAdventuringParty(Monster ThisMonster)
    {
        PlayerData.AdventuringParty.Remove(ThisMonster);
    }
    #region Save/Load
    public void Load()
    {
        PlayerData = new PlayerData();
        string jsonDecoded = ReadFromFIle(file);
        // Runs before deserializing, so a $type naming anything outside the allowed set throws and
        // no object of that type is built.
        CheckSaveTypeNames(jsonDecoded);
        // TypeNameHandling.All must match Save so that interface-typed entries such as IItem come
        // back as their concrete classes.
        PlayerData = JsonConvert.DeserializeObject<PlayerData>(jsonDecoded, new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            TypeNameHandling = TypeNameHandling.All
        });
    }
    public void Save()
    {
        var stopwatch = new Stopwatch();
        stopwatch.Start();

        // Embedded type names let lists of interfaces, such as inventory items, keep their
        // concrete types. Reference loops are skipped rather than failing.
        string jsonEncoded = JsonConvert.SerializeObject(PlayerData,
            new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                TypeNameHandling = TypeNameHandling.All
            }
        );
        // FileMode.Create replaces any earlier save entirely.
        WriteToFile(file, jsonEncoded);

        stopwatch.Stop();
        UnityEngine.Debug.Log("saving took :" + stopwatch.ElapsedMilliseconds.ToString() + " Milliseconds");
    }
    private static void CheckSaveTypeNames(string json)
    {
        using (var reader = new JsonTextReader(new StringReader(json)))
        {
            try
            {
                while (reader.Read())
                {
                    // Only a $type property followed by a string value is checked; the extra Read
                    // moves onto that value.
                    if (reader.TokenType == JsonToken.PropertyName && (string)reader.Value == "$type" && reader.Read() && reader.TokenType == JsonToken.String)
                    {
                        string typeName = (string)reader.Value;
                        // A name that cannot be resolved gives null, which IsSaveType rejects.
                        if (!IsSaveType(System.Type.GetType(typeName, false)))
                        {
                            throw new JsonSerializationException("Unexpected type in save file: " + typeName);
                        }
                    }
                }
            }
            catch (JsonReaderException)
            {
                // malformed content is reported by the deserializer below
            }
        }
    }
    private static bool IsSaveType(System.Type type)
    {
        if (type == null) return false;
        // Arrays are judged by their element type, so Relic[] passes exactly when Relic does.
        if (type.IsArray) return IsSaveType(type.GetElementType());
        // Any type from the game's own assembly is allowed.
        if (type.Assembly == typeof(PlayerData).Assembly) return true;
        if (type.IsGenericType)
        {
            // A generic type passes only if it is a value type or a public
            // System.Collections.Generic type, and every type argument must pass too. List<Relic>
            // passes, while a generic type from another namespace does not.
            return (type.IsValueType || (type.IsPublic && type.Namespace == "System.Collections.Generic"))
                && type.GetGenericArguments().All(IsSaveType);
        }
        // Any other type passes only if it is string or a value type such as int or Guid.
        return type == typeof(string) || type.IsValueType;
    }
    private void WriteToFile(string fileName, string json)
    {
        using (StreamWriter sw = new StreamWriter(new FileStream(GetFilePath(fileName), FileMode.Create)))
        {
            sw.Write(json);
        }
    }
    private string ReadFromFIle(string fileName)
    {
        var path = GetFilePath(fileName);
        string SaveFile;
        if (File.Exists(path))
        {
            using (var reader = new StreamReader(path))
            {
                SaveFile = reader.ReadToEnd();
            }
        }
        else
        {
            Debug.LogWarning("File not found");
            return "Success";
        }
        return SaveFile;
    }
    private string GetFilePath(string fileName)
    {
        // Saves live in Unity's persistentDataPath under the fixed name held in file.
        return Application.persistentDataPath + "/" + fileName;
    }
    #endregion
}
