/*
 * Runs the game's day loop as a persistent singleton. It cycles the saved phase from Town to Work
 * to Combat and back to Town. Each step fades out, loads the matching scene, sets up GUI buttons,
 * rebuilds the relic bar and saves. Nearly all game state lives in
 * DataManager.Instance.PlayerData, which these MEC coroutines read and change before calling Save.
 * Starting a new day runs upkeep, resets the daily flags, advances the day, builds the encounter
 * from a challenge-rating budget and may open a day event. Relic and event lists are filled by
 * reflection and must be loaded before anything looks them up by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using MEC;
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine.Localization.Settings;
using DarkTonic.MasterAudio;
using TMPro;

using Steamworks;


/// <summary>
/// Kept on one GameObject that survives scene loads; other code reaches it through the static
/// Instance.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Filled by LoadAllRelicsIntoList with one instance of each concrete Relic subclass;
    /// SerializeReference lets Unity keep the real subclass of each entry.
    /// </summary>
    [SerializeReference]
    public List<Relic> AllRelics = new List<Relic>(); // Global collection Pallet for the Relics

    /// <summary>
    /// Indexed by DayNumber - 1 in CreateTodaysEncounter, so day 1 reads element 0 and the list
    /// needs an entry for every day a run can reach.
    /// </summary>
    public List<int> ChallengeRating = new List<int>();

    public bool Demo;
    /// <summary>
    /// True while _TransitionToGameLocation is running; a transition requested during that time is
    /// dropped rather than queued.
    /// </summary>
    public bool Transitioning = false;

    //Color palleet for relics
    public Color CommonColor;
    public Color UncommonColor;
    public Color RareColor;
    public Color LegendaryColor;
    public Color EpicColor;


    /// <summary>
    /// Each prefab needs a UnitAI component; CreateTodaysEncounter filters on its CanSpawn and
    /// ChallengeRating, and ClearOldUnitsFromSpawn looks entries up by object name.
    /// </summary>
    public List<GameObject> AllMonsters = new List<GameObject>(); //Collection of all monsters in a day's pool, set via prefabs

    public List<GameObject> TodaysEncounter = new List<GameObject>();

    /// <summary>
    /// Picked by CreateTodaysEncounter only when the remaining budget ends at exactly -1, -2 or -3.
    /// </summary>
    public GameObject Boss1;
    public GameObject Boss2;
    public GameObject Boss3;




    /// <summary>
    /// One instance per concrete DayEvent subclass; the town code matches entries by EventName
    /// against names stored in the save.
    /// </summary>
    public List<DayEvent> AllEvents = new List<DayEvent>();

    public static GameManager Instance { get; private set; }

    /// <summary>
    /// Filled once in Start and searched by identifier in AttemptToGiveAchievement.
    /// </summary>
    IEnumerable<Steamworks.Data.Achievement> SteamAchievements;

    void Awake()
    {
        // The first GameManager claims the singleton; any later copy, such as one in a reloaded
        // scene, destroys itself so Instance stays the same object.
        if (Instance == null)
        {
            Instance = this;

            DontDestroyOnLoad(gameObject); // Persist this object across scenes
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        SteamAchievements = SteamUserStats.Achievements;
    }

    /// <summary>
    /// Clears the list and rebuilds it with a fresh instance of every non-abstract DayEvent
    /// subclass in any loaded assembly, created with its parameterless constructor. Calling it
    /// again drops the old instances and any state on them, such as HasBeenUsed.
    /// </summary>
    public void LoadllDayEventsIntoList()
    {
        AllEvents.Clear();

        foreach (var assembly in System.AppDomain.CurrentDomain.GetAssemblies())
        {
            foreach (var type in assembly.GetTypes())
            {
                if (type.IsSubclassOf(typeof(DayEvent)) && !type.IsAbstract)
                {
                    var instance = System.Activator.CreateInstance(type) as DayEvent;
                    if (instance != null)
                    {
                        AllEvents.Add(instance);
                    }
                }
            }
        }
    }

    // Update is called once per frame

    void Update()
    {
        // Editor-only test key: P adds a TinyDaggerRelic to the collection and redraws the relic
        // bar.
        if (Input.GetKeyDown(KeyCode.P) && Application.isEditor)
        {
            DataManager.Instance.AddRelicToCollection(new TinyDaggerRelic());

            AddAllRelicsToRelicZone();

        }

        // Play time accrues everywhere but the main menu; unscaledDeltaTime keeps it counting
        // while Time.timeScale is changed.
        if (DataManager.Instance.PlayerData._GameLocation != GameLocation.MainMenu)
        {

            DataManager.Instance.PlayerData.StatElapsedTime += Time.unscaledDeltaTime;
        }


    }

    /// <summary>
    /// Returns true only when Steam is valid and an achievement with exactly this identifier was
    /// found and triggered. First throws when nothing matches, and the catch turns any exception
    /// into false.
    /// </summary>
    public bool AttemptToGiveAchievement(string AchievementName)
    {
        if (SteamManager.ThisManager != null && SteamClient.IsValid)
        {
            try
            {
                SteamAchievements.First(x => x.Identifier == AchievementName).Trigger();
            }
            catch
            {
                Debug.Log("Achievements are not working. Probably they dont own the game.");

                return false;
            }

            return true;
        }

        Debug.Log("Unable to give achievement");

        return false;

    }

    /// <summary>
    /// Same reflection scan as the event loader, but for Relic subclasses. Each call replaces every
    /// entry with a new instance.
    /// </summary>
    public void LoadAllRelicsIntoList()
    {
        AllRelics.Clear();



        foreach (var assembly in System.AppDomain.CurrentDomain.GetAssemblies())
        {
            foreach (var type in assembly.GetTypes())
            {
                if (type.IsSubclassOf(typeof(Relic)) && !type.IsAbstract)
                {
                    var instance = System.Activator.CreateInstance(type) as Relic;
                    if (instance != null)
                    {
                        AllRelics.Add(instance);
                    }
                }
            }
        }
    }




    /// <summary>
    /// Restores the scene from the saved phase, not the saved location. A save made in the Witch or
    /// BlackSmith during the Town phase therefore reopens the Town.
    /// </summary>
    public IEnumerator<float> _SetGameToSavedState()
    {

        Debug.Log("--Setting Game to saved state!--");

        switch (DataManager.Instance.PlayerData._GamePhase)
        {
            case GamePhase.Town:
                Debug.Log("--Loading Town.--");

                yield return Timing.WaitUntilDone(Timing.RunCoroutine(_LoadTown()));
                break;
            case GamePhase.Work:
                    Debug.Log("--Loading Work.--");

                yield return Timing.WaitUntilDone(Timing.RunCoroutine(_LoadWork()));
                // _LoadWork does not set the button label, so this path sets it after the load;
                // _StartWorkPhase sets it before the load.
                GUIController.Instance.EndTurnButton.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("GUI_Toolbar_EndWorkPhase").Value;
                break;
            case GamePhase.Combat:
                Debug.Log("--Loading Battle.--");

                yield return Timing.WaitUntilDone(Timing.RunCoroutine(_LoadBattleArea()));

                break;
            default:
                    Debug.Log("--Unknown game phase!!!--");

                break;

        }



    }

    /// <summary>
    /// Starts the transition and returns at once; callers don't wait for the scene to change.
    /// </summary>
    public void TransitionToGameLocation(GameLocation ThisLocation)
    {
        Timing.RunCoroutine(_TransitionToGameLocation(ThisLocation));
    }

    IEnumerator<float> _TransitionToGameLocation(GameLocation ThisLocation)

    {
        // Time scale is reset before the Transitioning check, so a dropped request still unpauses
        // the game.
        Time.timeScale = 1;

        if (!Transitioning)
        {

            Transitioning = true;

            GUIController.Instance.GatePreview.SetActive(false);
            // The location is recorded before the fade, so Update's play-time counter reacts at
            // once; each loader sets it again once its scene is in.
            DataManager.Instance.PlayerData._GameLocation = ThisLocation;

            Debug.Log(ThisLocation);

            // Scenes load only while the screen is faded out, and the fade back in waits for the
            // loader coroutine to finish.
            yield return Timing.WaitUntilDone(Timing.RunCoroutine(FadeCanvas.Instance._FadeOut()));

            // Only one branch can match a given location. A location with no branch here, such as
            // WorkScene, just fades out and back in without loading a scene.
            if (ThisLocation == GameLocation.Church)
            {

                yield return Timing.WaitUntilDone(Timing.RunCoroutine(_LoadChurch()));
            }


            if (ThisLocation == GameLocation.Lab)
            {

                yield return Timing.WaitUntilDone(Timing.RunCoroutine(_LoadLab()));
            }

            if (ThisLocation == GameLocation.Town)
            {

                yield return Timing.WaitUntilDone(Timing.RunCoroutine(_LoadTown()));
            }

            if (ThisLocation == GameLocation.BattleArea)
            {

                yield return Timing.WaitUntilDone(Timing.RunCoroutine(_LoadBattleArea()));
            }

            if (ThisLocation == GameLocation.Witch)
            {

                yield return Timing.WaitUntilDone(Timing.RunCoroutine(_LoadWitch()));
            }

            if (ThisLocation == GameLocation.BlackSmith)
            {

                yield return Timing.WaitUntilDone(Timing.RunCoroutine(_BlackSmith()));

            }

            if (ThisLocation == GameLocation.MainMenu)
            {

                yield return Timing.WaitUntilDone(Timing.RunCoroutine(_MainMenu()));
            }

            if (ThisLocation == GameLocation.Demonologist)
            {

                yield return Timing.WaitUntilDone(Timing.RunCoroutine(_Demonologist()));

            }




            yield return Timing.WaitUntilDone(Timing.RunCoroutine(FadeCanvas.Instance._FadeIn()));

            Transitioning = false;

        }
    }

    /// <summary>
    /// Reads the colours from Instance rather than this object; any rarity not listed falls back to
    /// yellow.
    /// </summary>
    public Color GetColorForRarity(Rarity ThisRarity)
    {
        if (ThisRarity == Rarity.Common) return Instance.CommonColor;
        if (ThisRarity == Rarity.Uncommon) return Instance.UncommonColor;
        if (ThisRarity == Rarity.Rare) return Instance.RareColor;
        if (ThisRarity == Rarity.Legendary) return Instance.LegendaryColor;
        if (ThisRarity == Rarity.Epic) return Instance.EpicColor;

        return Color.yellow;
    }

    IEnumerator<float> _LoadBattleArea()
    {

        // BattleAreaController.Instance is used only after this scene load completes.
        yield return Timing.WaitUntilDone(SceneManager.LoadSceneAsync("BattleArea"));

        MasterAudio.UnpauseSoundGroup("WindHowling");

        GUIController.Instance.HelpButton.SetActive(false);
        GUIController.Instance.EndTurnButton.SetActive(false);



        // The battle setup receives the current day number.
        BattleAreaController.Instance.InitBattleArea(DataManager.Instance.PlayerData.DayNumber);







        DataManager.Instance.PlayerData._GameLocation = GameLocation.BattleArea;

        AddAllRelicsToRelicZone();

        // Saves after the location and relic bar are updated, so a reload sees the battle
        // location.
        DataManager.Instance.Save();
    }

    IEnumerator<float> _LoadWitch()
    {

        // Shop sounds play and the wind pauses before the load starts; town and battle unpause the
        // wind only after their scenes load.
        MasterAudio.PlaySoundAndForget("WitchShop");

        MasterAudio.PauseSoundGroup("WindHowling");

        // The Witch location loads the scene named "Bear".
        yield return Timing.WaitUntilDone(SceneManager.LoadSceneAsync("Bear"));

        ////////Enable things that need to be
        GUIController.Instance.ReturnToTownButton.SetActive(true);
        GUIController.Instance.EndTurnButton.SetActive(false);
        GUIController.Instance.HelpButton.SetActive(false);


        DataManager.Instance.PlayerData._GameLocation = GameLocation.Witch;

        AddAllRelicsToRelicZone();

        DataManager.Instance.Save();
    }

    IEnumerator<float> _BlackSmith()
    {
        Debug.Log("LOAD SMITH");

        MasterAudio.PlaySoundAndForget("BlackSmith");

        MasterAudio.PauseSoundGroup("WindHowling");

        yield return Timing.WaitUntilDone(SceneManager.LoadSceneAsync("BlackSmith"));

        ////////Enable things that need to be

        GUIController.Instance.HelpButton.SetActive(false);
        GUIController.Instance.ReturnToTownButton.SetActive(true);
        GUIController.Instance.EndTurnButton.SetActive(false);

        DataManager.Instance.PlayerData._GameLocation = GameLocation.BlackSmith;

        AddAllRelicsToRelicZone();

        DataManager.Instance.Save();
    }

    IEnumerator<float> _Demonologist()
    {
        Debug.Log("LOAD Demonologist");

        MasterAudio.PlaySoundAndForget("TentOpen");

        MasterAudio.PauseSoundGroup("WindHowling");

        yield return Timing.WaitUntilDone(SceneManager.LoadSceneAsync("Demonologist"));

        ////////Enable things that need to be

        GUIController.Instance.HelpButton.SetActive(false);
        GUIController.Instance.ReturnToTownButton.SetActive(true);
        GUIController.Instance.EndTurnButton.SetActive(false);


        DataManager.Instance.PlayerData._GameLocation = GameLocation.Demonologist;

        AddAllRelicsToRelicZone();

        DataManager.Instance.Save();
    }


    /// <summary>
    /// Leaving for the menu destroys the persistent GUIController and does not save. Setting the
    /// location to MainMenu stops the play-time counter in Update.
    /// </summary>
    IEnumerator<float> _MainMenu()
    {

        MasterAudio.StopAllOfSound("WindHowling");
        MasterAudio.ChangePlaylistByName("Music");


        Cursor.visible = true;

        // GUIController is destroyed before the menu scene loads, so no GUI call comes after this
        // line in this coroutine.
        Destroy(GUIController.Instance.gameObject);

        yield return Timing.WaitUntilDone(SceneManager.LoadSceneAsync("MainMenu"));

        DataManager.Instance.PlayerData._GameLocation = GameLocation.MainMenu;
    }

    IEnumerator<float> _LoadLab()
    {
        MasterAudio.PlaySoundAndForget("LabEntrance");

        MasterAudio.PauseSoundGroup("WindHowling");

        yield return Timing.WaitUntilDone(SceneManager.LoadSceneAsync("Lab"));
        ////////Enable things that need to be
       

        GUIController.Instance.HelpButton.SetActive(false);
        // The Lab hides the relic bar but still rebuilds its contents below; _LoadTown makes it
        // visible again.
        GUIController.Instance.RelicHolder.SetActive(false);

        GUIController.Instance.ReturnToTownButton.SetActive(true);
        GUIController.Instance.EndTurnButton.SetActive(false);

        DataManager.Instance.PlayerData._GameLocation = GameLocation.Lab;

        AddAllRelicsToRelicZone();

        DataManager.Instance.Save();
    }

    IEnumerator<float> _LoadTown()
    {
        yield return Timing.WaitUntilDone(SceneManager.LoadSceneAsync("Town"));

        MasterAudio.UnpauseSoundGroup("WindHowling");

        GUIController.Instance.EnrageOrCalmDemons(true);


        ////////Enable things that need to be

        GUIController.Instance.RelicHolder.SetActive(true);
        GUIController.Instance.HelpButton.SetActive(true);

        // Passing true includes inactive children, so the label is set even when the button is
        // hidden from an earlier location.
        GUIController.Instance.EndTurnButton.GetComponentInChildren<TextMeshProUGUI>(true).text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("GUI_Toolbar_EndTownPhase").Value;
        GUIController.Instance.ReturnToTownButton.SetActive(false);
        GUIController.Instance.EndTurnButton.SetActive(true);



        DataManager.Instance.PlayerData._GameLocation = GameLocation.Town;

        AddAllRelicsToRelicZone();

        if(DataManager.Instance.PlayerData.DemonsAreEnraged)
        {
            GUIController.Instance.EnrageOrCalmDemons(true);
        }


        DataManager.Instance.Save();

        // In MEC, yielding negative infinity waits one frame, which lets a frame pass after the
        // save before the stored event is reopened.
        yield return float.NegativeInfinity;



        // A saved event name means an event was open when the game was saved; it is reopened on
        // every town load until the name is cleared.
        if (DataManager.Instance.PlayerData.CurrentEventName != "" && DataManager.Instance.PlayerData.CurrentEventName != null)
        {



            foreach (var dayEvent in AllEvents)
            {
                Debug.Log(dayEvent.EventName + " vs " + DataManager.Instance.PlayerData.CurrentEventName);


            }

            // First throws if no loaded event has this name, so LoadllDayEventsIntoList must have
            // run before a save with an open event reaches this point.
            EventController.Instance.InitThisEvent(AllEvents.First(x => x.EventName == DataManager.Instance.PlayerData.CurrentEventName));
        }





    }

    IEnumerator<float> _LoadWork()
    {
        MasterAudio.PauseSoundGroup("WindHowling");

        // The location is set both before and after the scene load.
        DataManager.Instance.PlayerData._GameLocation = GameLocation.WorkScene;

        yield return Timing.WaitUntilDone(SceneManager.LoadSceneAsync("WorkSceneNew"));
        DataManager.Instance.PlayerData._GameLocation = GameLocation.WorkScene;

        ////////Enable things that need to be

        GUIController.Instance.HelpButton.SetActive(true);

        // Unlike the other loaders, this one saves before rebuilding the relic bar.
        DataManager.Instance.Save();
        AddAllRelicsToRelicZone();
    }

    /// <summary>
    /// Switches music, waits for DataManager.Init, then refreshes the toolbar; it loads no scene
    /// itself.
    /// </summary>
    public IEnumerator<float> _MainGameTransition()
    {
        MasterAudio.ChangePlaylistByName("MainGame");


        yield return Timing.WaitUntilDone(DataManager.Instance.Init());

        GUIController.Instance.RefreshToolbarGUI();
    }


    /// <summary>
    /// The Church waits one frame after loading before touching the GUI. It does not rebuild the
    /// relic bar.
    /// </summary>
    IEnumerator<float> _LoadChurch()
    {
        MasterAudio.PlaySoundAndForget("ChurchMouseOver");

        MasterAudio.PauseSoundGroup("WindHowling");

        yield return Timing.WaitUntilDone(SceneManager.LoadSceneAsync("Church"));

        yield return float.NegativeInfinity;

        ////////Enable things that need to be


        GUIController.Instance.ReturnToTownButton.SetActive(true);
        GUIController.Instance.EndTurnButton.SetActive(false);

        DataManager.Instance.PlayerData._GameLocation = GameLocation.Church;

        DataManager.Instance.Save();
    }







    /// <summary>
    /// Advances the saved phase at once, then starts the transition coroutine without waiting for
    /// it. A second call before that finishes would therefore act on the new phase.
    /// </summary>
    public void EndCurrentPhase()
    {
        var ThisPhase = DataManager.Instance.PlayerData._GamePhase;


        switch (ThisPhase)
        {
            case GamePhase.Town:
                Debug.Log("--Ending Town Phase! Starting Work.--");



                GUIController.Instance.GatePreview.SetActive(false);

                // _StartWorkPhase writes this phase again after its fade-out.
                DataManager.Instance.PlayerData._GamePhase = GamePhase.Work;

                Timing.RunCoroutine(_StartWorkPhase());

                break;
            case GamePhase.Work:
                Debug.Log("--Ending Work Phase! Starting Combat.--");


                // Work rewards are read from WorkManagerNew while the work scene is still loaded,
                // before the combat transition replaces it. For example, 10 food with a FoodReward
                // of 4 becomes UpdateFood(14).
                DataManager.Instance.UpdateFood(DataManager.Instance.PlayerData.Food + WorkManagerNew.Instance.FoodReward);
                DataManager.Instance.UpdateVillagers(DataManager.Instance.PlayerData.NumberOfVillagers + WorkManagerNew.Instance.VillagerReward);

                DataManager.Instance.UpdateIron(DataManager.Instance.PlayerData.Iron + WorkManagerNew.Instance.IronRewards);
                DataManager.Instance.UpdateEnergy(DataManager.Instance.PlayerData.Energy + WorkManagerNew.Instance.EnergyRewards);

                DataManager.Instance.UpdateBarricades(DataManager.Instance.PlayerData.Barricades + WorkManagerNew.Instance.BarricadeRewards);

                // The bonus labels shown during work are hidden before combat starts.
                GUIController.Instance.IronBonusText.gameObject.SetActive(false);
                GUIController.Instance.VillagerBonusText.gameObject.SetActive(false);
                GUIController.Instance.FoodBonusText.gameObject.SetActive(false);
                GUIController.Instance.BarricadeBonusText.gameObject.SetActive(false);
                GUIController.Instance.EnergyBonusText.gameObject.SetActive(false);


                DataManager.Instance.PlayerData._GamePhase = GamePhase.Combat;

                Timing.RunCoroutine(_StartCombatPhase());
                break;

            case GamePhase.Combat:
                Debug.Log("--Ending Combat Phase! Starting Town.--");

                DataManager.Instance.PlayerData._GamePhase = GamePhase.Town;


                // Every saved animated monster is re-initialised before the town phase begins.
                foreach(var monster in DataManager.Instance.PlayerData.AllAnimatedMosters)
                {
                    monster.MonsterInitOverride();
                }


                Timing.RunCoroutine(_StartTownPhase());

                break;

            default:

                Debug.Log("Unknown game state");
                break;
        }


    }

    /// <summary>
    /// Redraws the relic bar: removes every existing icon, then creates one prefab per collected
    /// relic in collection order. Destroy takes effect at the end of the frame, so old and new
    /// icons share the holder until then.
    /// </summary>
    public void AddAllRelicsToRelicZone()
    {

        foreach (Transform go in GUIController.Instance.RelicHolder.transform)
        {
            // Iterating a Transform yields only its direct children, so every existing icon is
            // removed.
            if (go != GUIController.Instance.RelicHolder.transform) Destroy(go.gameObject);
        }

        //For each relic, create a new relic game object and add to holder
        foreach (var relic in DataManager.Instance.PlayerData.CollectedRelics)
        {
            Instantiate(GUIController.Instance.RelicPrefab, GUIController.Instance.RelicHolder.transform).GetComponent<RelicReward>().InitRelicReward(relic);
        }
    }

    /// <summary>
    /// Villagers eat half their number, rounded down; any shortfall kills half the deficit, rounded
    /// toward zero; survivors then earn one gold each. Example: 9 villagers and 2 food gives food 2
    /// - 4 = -2, villagers 9 + (-1) = 8, one death, food reset to 0 and 8 gold.
    /// </summary>
    void UpKeep()
    {
        Debug.Log("Starting villagers: " + DataManager.Instance.PlayerData.NumberOfVillagers.ToString());
        Debug.Log("Starting gold: " + DataManager.Instance.PlayerData.Gold.ToString());

        DataManager.Instance.PlayerData.Food -= DataManager.Instance.PlayerData.NumberOfVillagers / 2;

        if(DataManager.Instance.PlayerData.Food < 0)
        {
            // Food is negative here, so adding Food / 2 lowers the villager count; C# truncates
            // toward zero, so a deficit of 3 kills only 1.
            DataManager.Instance.PlayerData.NumberOfVillagers += DataManager.Instance.PlayerData.Food / 2;

            var ThisDifference = Math.Abs(DataManager.Instance.PlayerData.Food / 2);


            DataManager.Instance.PlayerData.Food = 0;

            DataManager.Instance.PlayerData.StatVillagersDied += ThisDifference;

            Debug.Log("After eating - villagers: " + DataManager.Instance.PlayerData.NumberOfVillagers.ToString());

            foreach(var relic in DataManager.Instance.PlayerData.CollectedRelics)
            {
                // Each relic is told how many villagers died and may change the count; the log
                // after each call shows the running total.
                relic.OnVillagerDeath(ThisDifference);

                Debug.Log("Relic: " + relic.GetRelicName() + " Villager change: " + DataManager.Instance.PlayerData.NumberOfVillagers.ToString());
            }
        }

        // Gold uses the villager count after relic reactions.
        DataManager.Instance.PlayerData.StatGoldEarned += DataManager.Instance.PlayerData.NumberOfVillagers;

        DataManager.Instance.UpdatePlayerGold(DataManager.Instance.GetCurrentGold() + DataManager.Instance.PlayerData.NumberOfVillagers);

        GUIController.Instance.RefreshToolbarGUI();



      




    }

    /// <summary>
    /// Clears the per-day shop, relic and work refresh flags and both enrage flags, resets the
    /// enrage text and gate tint, and adds spell charges: 2 at ritual level 8 or above, otherwise
    /// 3.
    /// </summary>
    void NewDayReset()
    {
        DataManager.Instance.PlayerData.ChurchHasRefreshedForDay = false;
        DataManager.Instance.PlayerData.WorkMultiHasRefreshedForDay = false;

        DataManager.Instance.PlayerData.RelicRefreshedForTheDay = false;

        DataManager.Instance.PlayerData.BlackSmithHadRefreshedForDay = false;

        DataManager.Instance.PlayerData.DemonsAreEnraged = false;
        DataManager.Instance.PlayerData.DemonsForcedEnraged = false;


        GUIController.Instance.EnrageText.text = "-Enrage-";

        GUIController.Instance.GatePreview.GetComponent<Image>().color = Color.white;

        DataManager.Instance.PlayerData.BossRound = false;


        if (DataManager.Instance.PlayerData.RitualLevel >= 8)
        {
            DataManager.Instance.PlayerData.SpellCharges += 2;
        }
        else
        {
            DataManager.Instance.PlayerData.SpellCharges += 3;
        }

        ClearOldUnitsFromSpawn();

      
    }

    /// <summary>
    /// Runs before DayNumber is incremented, so the checks use the day just finished. Ending day 5
    /// turns off the M1 prefab before day 6's encounter is built. Find returns null when no prefab
    /// has the name, and the chained GetComponent then throws.
    /// </summary>
    void ClearOldUnitsFromSpawn()
    {
        Debug.Log("Removing Old Spawns");

        if (DataManager.Instance.PlayerData.DayNumber >= 5)
        {
            AllMonsters.Find(x => x.name == "M1").GetComponent<UnitAI>().CanSpawn = false;
        }

        if (DataManager.Instance.PlayerData.DayNumber >= 8)
        {
            AllMonsters.Find(x => x.name == "M2").GetComponent<UnitAI>().CanSpawn = false;
        }
        if (DataManager.Instance.PlayerData.DayNumber >= 13)
        {
            AllMonsters.Find(x => x.name == "M3").GetComponent<UnitAI>().CanSpawn = false;
        }

    }


    /// <summary>
    /// The order matters: relic and meta-progression day-start hooks run before upkeep, upkeep
    /// before the reset, and the day counter rises only after both, so those steps still see the
    /// finished day's number.
    /// </summary>
    IEnumerator<float> _StartTownPhase()
    {

        Time.timeScale = 1;

        yield return Timing.WaitUntilDone(Timing.RunCoroutine(FadeCanvas.Instance._FadeOut()));

      



        MasterAudio.PlaySoundAndForget("3bellring");


        foreach (var relic in DataManager.Instance.PlayerData.CollectedRelics)
        {
            relic.OnNewDay();
        }
        //Update/Calculate player stats from relics, effects

        foreach(var metaProgression in MetaProgressionManager.Instance.PlayerProgress.metaProgressions)
        {
            metaProgression.OnDayStart();
        }



        UpKeep();

        NewDayReset();
        //Set game state
        DataManager.Instance.PlayerData._GamePhase = GamePhase.Town;

        // From here on DayNumber is the new day; CreateTodaysEncounter reads
        // ChallengeRating[DayNumber - 1].
        DataManager.Instance.PlayerData.DayNumber++;

        GUIController.Instance.EndTurnButton.GetComponentInChildren<TextMeshProUGUI>(true).text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("GUI_Toolbar_EndTownPhase").Value;


        // _LoadTown saves before the new encounter exists, so the save below stores it again with
        // the encounter.
        yield return Timing.WaitUntilDone(Timing.RunCoroutine(_LoadTown()));


        CreateTodaysEncounter();




        DataManager.Instance.Save();


        // Loss is checked after the day's save. Deleting PlayerSave.json in persistentDataPath
        // leaves no run to continue, and the fade-in below still runs behind the lose screen.
        if (DataManager.Instance.PlayerData.Barricades <= 0 || DataManager.Instance.PlayerData.NumberOfVillagers <= 0)
        {
            File.Delete(Application.persistentDataPath + "/PlayerSave.json");

     
                GUIController.Instance.LoseScreen.SetActive(true);

            GUIController.Instance.LoseScreenText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Lose_Starved").Value;
            MasterAudio.PlaySoundAndForget("GameOver");
        }
        else
        {
            Timing.RunCoroutine(GUIController.Instance._FlashDayPopup());

            //Event Stuff
            //If the event repeats, always use it
            //otherwise roll to see if event happens
            // if so, see if we have any events that havent occured
            // use that event
            
            bool DoIHaveRepeatingEvent = false;

            // Any event flagged to repeat overrides the random roll below.
            foreach(var dayEvent in Instance.AllEvents)
            {
                if(dayEvent.RepeatThisEvent)
                {
                    DoIHaveRepeatingEvent = true;
                    break;
                }
            }




            // The single bar is a non-short-circuit OR on two plain bools; an event opens 30% of
            // the time, or always when a repeating event exists.
            if(UnityEngine.Random.value < .3f |DoIHaveRepeatingEvent)
            {

                

                if (DoIHaveRepeatingEvent)
                {
                    
                    // With several repeating events, the first one in AllEvents order is always
                    // chosen.
                    DataManager.Instance.PlayerData.CurrentEventName = Instance.AllEvents.First(x => x.RepeatThisEvent).EventName;

                    TownManager.Instance.TheEventController.InitThisEvent(Instance.AllEvents.First(x => x.RepeatThisEvent));
                }
                else
                {


                    // Candidates are events whose names are not in CompletedEvents; if none are
                    // left, no event opens today.
                    List<DayEvent> ThisEventList = Instance.AllEvents.Where(x => !DataManager.Instance.PlayerData.CompletedEvents.Contains(x.EventName)).ToList();

                    if(ThisEventList.Count > 0)
                    {
                        // The integer form of Random.Range excludes its upper bound, so the index
                        // is always valid.
                        var index = UnityEngine.Random.Range(0, ThisEventList.Count);

                        DayEvent ThisEvent = ThisEventList[index];

                        // HasBeenUsed is set on the shared instance; the filter above uses
                        // CompletedEvents instead.
                        ThisEvent.HasBeenUsed = true;

                        DataManager.Instance.PlayerData.CurrentEventName = ThisEvent.EventName;


                        TownManager.Instance.TheEventController.InitThisEvent(ThisEvent);
                    }
                }
            }



        }
        yield return Timing.WaitUntilDone(Timing.RunCoroutine(FadeCanvas.Instance._FadeIn()));

        GUIController.Instance.RefreshToolbarGUI();


    }



    /// <summary>
    /// Fades out, sets the phase and button label, loads the work scene, saves, then fades in.
    /// _LoadWork saves too, so the save here repeats it.
    /// </summary>
    IEnumerator<float> _StartWorkPhase()
    {


        //Load work scene



        yield return Timing.WaitUntilDone(Timing.RunCoroutine(FadeCanvas.Instance._FadeOut()));
        DataManager.Instance.PlayerData._GamePhase = GamePhase.Work;

        GUIController.Instance.RefreshToolbarGUI();

        GUIController.Instance.EndTurnButton.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("GUI_Toolbar_EndWorkPhase").Value;



        yield return Timing.WaitUntilDone(Timing.RunCoroutine(_LoadWork()));
        DataManager.Instance.Save();

        yield return Timing.WaitUntilDone(Timing.RunCoroutine(FadeCanvas.Instance._FadeIn()));

    }
    /// <summary>
    /// Same shape as the work transition, but for combat: fade, phase, label, battle load, save,
    /// fade in.
    /// </summary>
    IEnumerator<float> _StartCombatPhase()
    {



        yield return Timing.WaitUntilDone(Timing.RunCoroutine(FadeCanvas.Instance._FadeOut()));
        DataManager.Instance.PlayerData._GamePhase = GamePhase.Combat;
        GUIController.Instance.RefreshToolbarGUI();

        GUIController.Instance.EndTurnButton.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("GUI_Toolbar_EndCombatPhase").Value;

        //Load combat scene
     
        yield return Timing.WaitUntilDone(Timing.RunCoroutine(_LoadBattleArea()));


        DataManager.Instance.Save();
        yield return Timing.WaitUntilDone(Timing.RunCoroutine(FadeCanvas.Instance._FadeIn()));

    }

    /// <summary>
    /// Spends a challenge-rating budget on random spawnable monsters and stores only their names in
    /// the save. Because only monsters priced at or under the remaining budget are picked, a
    /// non-negative budget never drops below zero.
    /// </summary>
    public void CreateTodaysEncounter()
    {
        TodaysEncounter.Clear();
        // Only monster names go into the saved encounter, so the battle scene must map names back
        // to monsters.
        DataManager.Instance.PlayerData.TodaysEncounter.Clear();


        // Day 1 reads index 0. A day past the end of the table throws ArgumentOutOfRangeException.
        int CurrentChallengeRating = Instance.ChallengeRating[DataManager.Instance.PlayerData.DayNumber - 1];

        if(DataManager.Instance.PlayerData.RitualLevel >= 7)
        {
            // The cast truncates toward zero: 10 becomes 12, and 9 × 1.25 = 11.25 becomes 11.
            CurrentChallengeRating = (int)(CurrentChallengeRating * 1.25f);
        }

        List<GameObject> PossibleMonsters = new List<GameObject>();


        // Candidates must be allowed to spawn and cost no more than the starting budget.
        PossibleMonsters = Instance.AllMonsters.Where(x => x.GetComponent<UnitAI>().CanSpawn).Where(x => x.GetComponent<UnitAI>().ChallengeRating <= CurrentChallengeRating).ToList();

        // Example: budget 5 with monsters rated 2 and 3. Drawing 3 leaves 2, and only the 2-rated
        // monster is still affordable. Drawing it leaves 0 and the loop ends.
        while (CurrentChallengeRating > 0 && PossibleMonsters.Count > 0)
        {
            var index = UnityEngine.Random.Range(0, PossibleMonsters.Count);

            CurrentChallengeRating -= PossibleMonsters[index].GetComponent<UnitAI>().ChallengeRating;

            DataManager.Instance.PlayerData.TodaysEncounter.Add(PossibleMonsters[index].GetComponent<UnitAI>().ThisMonster.MonsterName);

            // The candidate list is re-filtered against the reduced budget after every pick; a
            // monster can be drawn again while it is still affordable.
            PossibleMonsters = PossibleMonsters.Where(x => x.GetComponent<UnitAI>().ChallengeRating <= CurrentChallengeRating).ToList();

        }


        // A negative table entry skips the loop and reaches these checks unchanged, so entries of
        // -1, -2 and -3 add Boss1, Boss2 and Boss3. Truncation at ritual level 7 keeps these
        // values: -3 × 1.25 = -3.75 becomes -3.
        if(CurrentChallengeRating == -1)
        {
            DataManager.Instance.PlayerData.TodaysEncounter.Add(Boss1.GetComponent<UnitAI>().ThisMonster.MonsterName);

        }


        if (CurrentChallengeRating == -2)
        {
            DataManager.Instance.PlayerData.TodaysEncounter.Add(Boss2.GetComponent<UnitAI>().ThisMonster.MonsterName);

        }

        if (CurrentChallengeRating == -3)
        {
            DataManager.Instance.PlayerData.TodaysEncounter.Add(Boss3.GetComponent<UnitAI>().ThisMonster.MonsterName);

        }



        
    }







}
