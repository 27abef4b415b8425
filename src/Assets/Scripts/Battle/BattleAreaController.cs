/*
 * Runs one battle scene as a singleton MonoBehaviour: it spawns the player's monsters and the
 * day's enemies, then starts the fight when StartAttack is called. While the fight runs it handles
 * combat speed, spell casting by mouse and an anti-stall buff each frame. It watches the two unit
 * lists for the end of the battle and then settles the results. InitBattleArea must run before
 * StartAttack, because it finds the spawn points and fills AllPlayerUnits and AllEnemyUnits.
 * UnitHasDied shrinks those lists and adds to GoldEarned, and _EndBattlePhase later reads both to
 * apply losses, pick the win, loss or loot screen, and save. Shared state lives in
 * DataManager.Instance.PlayerData and OptionsMenuController.Instance.PlayerGameSettings.
 */
using MEC;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DarkTonic.MasterAudio;
using Newtonsoft.Json;
using UnityEngine.Localization;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;


/// <summary>
/// Other scripts reach this controller through the static Instance property, which Awake sets.
/// </summary>
public class BattleAreaController : MonoBehaviour
{
    /// <summary>
    /// Instantiated in Awake only when no GUIController instance exists yet, so the scene always
    /// has a GUI controller.
    /// </summary>
    public GameObject GUIControllerPrefab;
    public CameraController CamContoller;
    /// <summary>
    /// Both spawn points are looked up by tag in InitBattleArea, and the spawn methods read them,
    /// so they stay null until that call.
    /// </summary>
    Transform SpawnPointEnemy;
    Transform SpawnPointPlayer;

    /// <summary>
    /// Holds only living units, because UnitHasDied removes each unit as it dies. The battle ends
    /// as soon as either list is empty.
    /// </summary>
    public List<GameObject> AllPlayerUnits = new List<GameObject>();
    public List<GameObject> AllEnemyUnits = new List<GameObject>();


    string EnemyUnitResourceLocation = "Attackers/Day";
    public GameObject BasicPlayerUnitPrefab;


    public List<GameObject> EnemiesToSpawn = new List<GameObject>();
    /// <summary>
    /// Player units spawn at a random horizontal offset within plus or minus this value of the
    /// player spawn point.
    /// </summary>
    float SpawnRadius = 2.0f;

    List<GameObject> RemainingOptions = new List<GameObject>();
    
    public GameObject DamagePrefab;
    public GameObject HealingPrefab;

    public GameObject StartBattleButton;
    public GameObject SelectDefendersButton;


    public static BattleAreaController Instance { get; private set; }

    public TMPro.TextMeshProUGUI CombatSpeedText;
    public GameObject FloatingGold;

    /// <summary>
    /// StartAttack sets this to true, and Update sets it back to false when an end condition is
    /// met. It gates both the end check and the anti-stall timer.
    /// </summary>
    public bool BattleInProgress = false;

    public Material EnragedMaterial;
    public GameObject SpellGUIPrefab;
    public GameObject SpellGUIHolder;

    /// <summary>
    /// Interval, in scaled seconds, between anti-stall buffs.
    /// </summary>
    float AntiStallCooldown = 20;
    /// <summary>
    /// Running anti-stall timer. It starts at -10, so the first buff comes after 30 seconds of
    /// battle time (from -10 until it passes 20). Each later buff comes every 20 seconds after the
    /// reset to 0.
    /// </summary>
    public float _AntiStallCooldown = -10;


    public GameObject LootPanel;
    public GameObject BossLootPanel;

    public TMPro.TextMeshProUGUI SpellCharges;

    public GameObject SpellCastPrefab;

    RandomPartGenerator PartGen = new RandomPartGenerator();
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            // A second controller in the scene destroys its own GameObject, so only the first
            // instance stays registered.
            Destroy(this.gameObject);
        }
        
        
        
        

        if (GUIController.Instance == null)
        {
            var MyGUIController = Instantiate(GUIControllerPrefab);
        }
    }

    /// <summary>
    /// The locale subscription added here is removed in OnDisable, so a disabled or destroyed
    /// controller is not called back.
    /// </summary>
    private void OnEnable()
    {
        LocalizationSettings.SelectedLocaleChanged += OnLocaleChanged;
    }

    private void OnDisable()
    {
        LocalizationSettings.SelectedLocaleChanged -= OnLocaleChanged;
    }

    /// <summary>
    /// Rebuilds the combat speed label from the localized table entry so it shows in the new
    /// language. The value shown is the stored speed setting.
    /// </summary>
    void OnLocaleChanged(Locale newLocale)
    {
        Debug.Log("Locale changed to: " + newLocale.Identifier.Code);
        CombatSpeedText.text = UnityEngine.Localization.Settings.LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("BattleScene_CombatSpeed").Value + " " + OptionsMenuController.Instance.PlayerGameSettings.CombatSpeed.ToString() + "x";
    }

    /// <summary>
    /// Changes the stored speed by Amount and clamps it to the range 0 to 3. It then updates the
    /// pause overlay, the label and Time.timeScale, and saves the settings. Example: at 3 with
    /// Amount +1 the speed becomes 4 and is clamped back to 3. At 1 with Amount -2 it becomes -1
    /// and is clamped to 0, which pauses the game.
    /// </summary>
    public void ChangeCombatSpeed(float Amount)
    {
        // While the game is paused the stored speed is reset to 0 first, so a step of +1 resumes
        // at exactly 1x.
        if(Time.timeScale == 0.0f)
        {
            OptionsMenuController.Instance.PlayerGameSettings.CombatSpeed = 0.0f;
        }

        OptionsMenuController.Instance.PlayerGameSettings.CombatSpeed += Amount;
        if(OptionsMenuController.Instance.PlayerGameSettings.CombatSpeed>3)
        {
            OptionsMenuController.Instance.PlayerGameSettings.CombatSpeed = 3;
        }
        if(OptionsMenuController.Instance.PlayerGameSettings.CombatSpeed<0)
        {
            OptionsMenuController.Instance.PlayerGameSettings.CombatSpeed = 0;
        }
        if(OptionsMenuController.Instance.PlayerGameSettings.CombatSpeed==0)
        {
            CombatPaused.SetActive(true);
        }
        if(OptionsMenuController.Instance.PlayerGameSettings.CombatSpeed!=0)
        {
            CombatPaused.SetActive(false);
        }
        CombatSpeedText.text = UnityEngine.Localization.Settings.LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("BattleScene_CombatSpeed").Value + " " + OptionsMenuController.Instance.PlayerGameSettings.CombatSpeed.ToString() + "x";
        // Time.timeScale follows the stored setting here, so a speed of 0 freezes every scaled
        // timer, including the anti-stall timer.
        Time.timeScale = OptionsMenuController.Instance.PlayerGameSettings.CombatSpeed;
        OptionsMenuController.Instance.SaveSettings();
    }

    /// <summary>
    /// SetTo -10 pauses without changing the stored speed. SetTo 10 resumes at the stored speed, or
    /// at 1 if the stored speed is 0. Any other value is stored as the new speed and saved. The -10
    /// and 10 branches do not call SaveSettings.
    /// </summary>
    public void SetCombatSpeed(int SetTo)
    {
        if(SetTo==-10)
        {
            Time.timeScale = 0.0f;
            CombatPaused.SetActive(true);
            // The label shows Time.timeScale here, which was just set to 0, so it reads 0x.
            CombatSpeedText.text = UnityEngine.Localization.Settings.LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("BattleScene_CombatSpeed").Value + " " + Time.timeScale.ToString() + "x";
        }
        else if (SetTo == 10)
        {
            // Resuming from a stored speed of 0 would leave the game frozen, so the speed is
            // raised to 1.
            if (OptionsMenuController.Instance.PlayerGameSettings.CombatSpeed == 0.0f)
            {
                OptionsMenuController.Instance.PlayerGameSettings.CombatSpeed = 1.0f;
            }
            CombatSpeedText.text = UnityEngine.Localization.Settings.LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("BattleScene_CombatSpeed").Value + " " + OptionsMenuController.Instance.PlayerGameSettings.CombatSpeed.ToString() + "x";
            Time.timeScale = OptionsMenuController.Instance.PlayerGameSettings.CombatSpeed;
            CombatPaused.SetActive(false);
        }
        else
        {
            OptionsMenuController.Instance.PlayerGameSettings.CombatSpeed = SetTo;
            CombatPaused.SetActive(false);
            CombatSpeedText.text = UnityEngine.Localization.Settings.LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("BattleScene_CombatSpeed").Value + " " + OptionsMenuController.Instance.PlayerGameSettings.CombatSpeed.ToString() + "x";
            Time.timeScale = OptionsMenuController.Instance.PlayerGameSettings.CombatSpeed;
            OptionsMenuController.Instance.SaveSettings();
        }

    }


    /// <summary>
    /// Sets up a battle. The spawn points are looked up first, because both spawn methods read
    /// them. Player units are spawned before the camera is placed, because the camera centers on
    /// AllPlayerUnits[0]. The day is read from PlayerData, not from the parameter.
    /// </summary>
    public void InitBattleArea(int DayNumber)
    {
        MasterAudio.PlaySoundAndForget("BattleIntro");
       
        
       
        // On day 1, having a DiamondWandRelic adds 2 spell charges before the charges label is
        // filled in below.
        if(DataManager.Instance.PlayerData.DayNumber==1)
        {
            if(DataManager.Instance.PlayerData.CollectedRelics.Any(x=> x is DiamondWandRelic))
            {
                DataManager.Instance.PlayerData.SpellCharges += 2;
            }
        }

        Debug.Log("Init Battle Area");
        SpawnPointEnemy = GameObject.FindGameObjectWithTag("SpawnPointEnemy").transform;
        SpawnPointPlayer = GameObject.FindGameObjectWithTag("SpawnPointPlayer").transform;
        SpawnAllPlayerUnits();
        SpawnAllEnemyUnits();
        SetCameraToUnitPosition();
        SpellCharges.text = DataManager.Instance.PlayerData.SpellCharges.ToString();

    }

    /// <summary>
    /// Settles the battle three seconds after it ends. It applies villager and barricade losses,
    /// saves, and then chooses a loss, a win on day 21, loot, or a direct end of the phase.
    /// </summary>
    IEnumerator<float> _EndBattlePhase()
    {
        yield return Timing.WaitForSeconds(3.0f);
        Time.timeScale = 1.0f;
        // The last-battle counters are cleared here because the loop below adds to them.
        DataManager.Instance.PlayerData.BarricadesDestroyedInLastBattle = 0;
        DataManager.Instance.PlayerData.VillagersKilledInLastBattle = 0;

        
        // Only enemies still in AllEnemyUnits are tallied here, which are the survivors. Example:
        // two survivors that killed 3 and 2 villagers lower NumberOfVillagers by 5 and raise
        // StatVillagersDied by 5.
        foreach(var enemyunit in AllEnemyUnits)
        {
            foreach (Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
            {
                // Each relic is told the villager count of each surviving enemy separately, not
                // one total.
                relic.OnVillagerDeath(enemyunit.GetComponent<UnitAI>().VillagersKilledInBattle);
            }

            DataManager.Instance.PlayerData.StatVillagersDied += enemyunit.GetComponent<UnitAI>().VillagersKilledInBattle;
            DataManager.Instance.PlayerData.StatBarricadesDestroyed += enemyunit.GetComponent<UnitAI>().BarricadesDestroyed;
            DataManager.Instance.PlayerData.NumberOfVillagers -= enemyunit.GetComponent<UnitAI>().VillagersKilledInBattle;
            DataManager.Instance.PlayerData.Barricades -= enemyunit.GetComponent<UnitAI>().BarricadesDestroyed;
            DataManager.Instance.PlayerData.BarricadesDestroyedInLastBattle += enemyunit.GetComponent<UnitAI>().BarricadesDestroyed;
            DataManager.Instance.PlayerData.VillagersKilledInLastBattle += enemyunit.GetComponent<UnitAI>().VillagersKilledInBattle;
        }
        // Losing every barricade also counts as losing every villager, so the defeat check below
        // triggers.
        if(DataManager.Instance.PlayerData.Barricades<=0)
        {
            DataManager.Instance.PlayerData.NumberOfVillagers = 0;

        }
        // The save is written before the outcome branches. On a loss or a win the save file is
        // deleted right after.
        DataManager.Instance.Save();

        GUIController.Instance.RefreshToolbarGUI();
        // Defeat deletes the save file and shows the lose screen, so the run cannot be continued.
        if (DataManager.Instance.PlayerData.Barricades<=0 || DataManager.Instance.PlayerData.NumberOfVillagers<=0)
        {
            File.Delete(Application.persistentDataPath + "/PlayerSave.json");
            GUIController.Instance.LoseScreen.SetActive(true);
            GUIController.Instance.LoseScreenText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("EndScreen_Defeat_FlavorText").Value;
            MasterAudio.PlaySoundAndForget("GameOver");
        }
        else if(DataManager.Instance.PlayerData.DayNumber==21)
        {
            File.Delete(Application.persistentDataPath + "/PlayerSave.json");
            // The next ritual level is unlocked only when the run was played at the current
            // maximum level. The maximum and the selected level are both capped at 9.
            if(OptionsMenuController.Instance.PlayerGameSettings.MaxRitualLevel == DataManager.Instance.PlayerData.RitualLevel)
            {
                GameManager.Instance.AttemptToGiveAchievement("Ritual_Level_" + DataManager.Instance.PlayerData.RitualLevel.ToString());
                OptionsMenuController.Instance.PlayerGameSettings.MaxRitualLevel += 1;
                OptionsMenuController.Instance.PlayerGameSettings.RitualLevelSelected = OptionsMenuController.Instance.PlayerGameSettings.MaxRitualLevel;

                if(OptionsMenuController.Instance.PlayerGameSettings.MaxRitualLevel>9)
                {
                    OptionsMenuController.Instance.PlayerGameSettings.MaxRitualLevel=9;
                    OptionsMenuController.Instance.PlayerGameSettings.RitualLevelSelected = 9;
                }

                OptionsMenuController.Instance.SaveSettings();
                
            }
            
            

            
            


            GUIController.Instance.WinScreen.SetActive(true);
            DataManager.Instance.PlayerData.Won = true;
            if(DataManager.Instance.PlayerData.DayNumber == 21)
            {
                GameManager.Instance.AttemptToGiveAchievement("Defeat_The_Final_Sin");
            }
            MasterAudio.PlaySoundAndForget("GameWin");
        }
        else
        {
            // Loot is offered only when some gold was earned. Otherwise the phase ends at once and
            // no relic or part is rolled.
            if(GoldEarned>0)
            { 
            LootPanel.SetActive(true);
            IItem RelicToGive=null;
            DataManager.Instance.PlayerData.StatGoldEarned += GoldEarned;
            if(DataManager.Instance.PlayerData.DemonsAreEnraged || DataManager.Instance.PlayerData.DemonsForcedEnraged)
            {
                
                // An extra relic is rolled only when the demons were enraged and every enemy died.
                // It is drawn from relics not yet collected, leaving out Epic and EventOnly
                // rarities, and stays null if none remain.
                if(AllEnemyUnits.Count==0)
                {
                    List<Relic> RandomRelicToAdd = GameManager.Instance.AllRelics.Except(DataManager.Instance.PlayerData.CollectedRelics, new RelicEqualityComparer()).ToList();
                    
                    if(RandomRelicToAdd.Count!=0)
                {
                        RandomRelicToAdd = RandomRelicToAdd.Where(x => x.RelicRarity != Rarity.Epic && x.RelicRarity != Rarity.EventOnly).ToList();
                        if (RandomRelicToAdd.Count != 0)
                            RelicToGive = RandomRelicToAdd[UnityEngine.Random.Range(0, RandomRelicToAdd.Count)];
                    }
                }
            }
            // Uncollected Epic relics, shuffled. After the day 7 and day 14 battles the first
            // three are offered on the boss reward panel.
            List<Relic> BossRelics = GameManager.Instance.AllRelics.Where(x => x.RelicRarity == Rarity.Epic).Except(DataManager.Instance.PlayerData.CollectedRelics, new RelicEqualityComparer()).ToList();
            ShuffleList<Relic>(BossRelics);
            if(DataManager.Instance.PlayerData.DayNumber==7)
            {
                    DataManager.Instance.PlayerData.BossRound = true;
                    GameManager.Instance.AttemptToGiveAchievement("Defeat_Unending_Mistake");
                    BossLootPanel.GetComponent<BossRewardController>().InitBossRewards(BossRelics[0], BossRelics[1], BossRelics[2]);
            }
            if (DataManager.Instance.PlayerData.DayNumber == 14)
            {
                DataManager.Instance.PlayerData.BossRound = true;
                    GameManager.Instance.AttemptToGiveAchievement("Defeat_Pained_Thoughts");
                BossLootPanel.GetComponent<BossRewardController>().InitBossRewards(BossRelics[0], BossRelics[1], BossRelics[2]);
            }

                Part PartToGive = null;
                // Base chance of 0.7 to generate a part. Each collected relic can change the
                // chance and whether the part goes straight into the inventory, because both are
                // passed by ref.
                float ChanceToGeneratePart = 0.7f;
                bool PartGoesToInventory = false;

                foreach (Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
                {
                    relic.OnDemonPartGenerationBattlePhase(ref ChanceToGeneratePart, ref PartGoesToInventory);
                }


                // UnityEngine.Random.value is between 0 and 1, so with the base chance of 0.7
                // about 70% of loot screens include a part.
                if (UnityEngine.Random.value<ChanceToGeneratePart)
                {
                    PartToGive = PartGen.GenerateRandomPart(GetPartRarityBasedOnCurrentDay(), true);
                    if(PartGoesToInventory)
                    {
                        DataManager.Instance.AddItemToPlayerInventory(PartToGive);
                    }
                }
                // RelicToGive and PartToGive can each be null here when nothing was rolled.
                LootPanel.GetComponent<LootPanelController>().LoadRewards(GoldEarned, RelicToGive,PartToGive);
            }
            else
            {
                
                GameManager.Instance.EndCurrentPhase();

            }
            
        
        
        
        }

    }

    /// <summary>
    /// Maps the current day to a part rarity in bands of four days: days 4 and below give Common,
    /// 5–8 Uncommon, 9–12 Rare, 13–16 Legendary and 17–21 Epic. Any later day falls back to Common.
    /// Example: day 10 gives Rare.
    /// </summary>
    private Rarity GetPartRarityBasedOnCurrentDay()
    {
        int CurrentDay = DataManager.Instance.PlayerData.DayNumber;

        if (CurrentDay <= 4)
        {
            return Rarity.Common;
        }
        else if (CurrentDay > 4 && CurrentDay <= 8)
        {
            return Rarity.Uncommon;
        }
        else if (CurrentDay > 8 && CurrentDay <= 12)
        {
            return Rarity.Rare;
        }
        else if (CurrentDay > 12 && CurrentDay <= 16)
        {
            return Rarity.Legendary;
        }
        else if (CurrentDay > 16 && CurrentDay <= 21)
        {
            return Rarity.Epic;
        }
        else
        {
            return Rarity.Common;
        }
    }
    /// <summary>
    /// Linear remap from the range from1–to1 onto from2–to2. Example: 5 in 0–10 mapped onto 0–100
    /// gives 50. When from1 equals to1 the float division gives infinity or NaN.
    /// </summary>
    float Remap(float value, float from1, float to1, float from2, float to2)
    {
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }

    /// <summary>
    /// Fisher–Yates shuffle in place. A new System.Random is created on each call, so the result
    /// depends on its default seed.
    /// </summary>
    private void ShuffleList<T>(List<T> list)
    {
        System.Random rng = new System.Random();
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }



    // Start is called before the first frame update
    void Start()
    {
        // The reward panels stay hidden until _EndBattlePhase opens one.
        LootPanel.SetActive(false);
        BossLootPanel.SetActive(false);
        AddAllSpellsToGUI();
        // The saved speed is applied at scene start, but a saved 0 is run at 1 so the battle does
        // not open frozen. The stored setting keeps its value.
        Time.timeScale = OptionsMenuController.Instance.PlayerGameSettings.CombatSpeed;
        if(Time.timeScale==0.0f)
        {
            Time.timeScale = 1.0f;
        }
        CombatSpeedText.text = UnityEngine.Localization.Settings.LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("BattleScene_CombatSpeed").Value + " " + OptionsMenuController.Instance.PlayerGameSettings.CombatSpeed.ToString() + "x";
        // Runs in the RealtimeUpdate segment, so tooltips keep working while Time.timeScale is 0.
        // CancelWith stops the loop when this GameObject is destroyed.
        Timing.RunCoroutine(_CheckForTooltipMouseoverOnUnits().CancelWith(gameObject), Segment.RealtimeUpdate);
    }

    // Update is called once per frame
    void Update()
    {
        // A non-null SelectedSpell means casting mode. The icon follows the cursor, and the effect
        // follows the cursor's world point with z forced to 0.
        if(SelectedSpell!=null)
        {
            SpellCastingFX.gameObject.SetActive(true);
            SpellIconGhost.transform.position = Input.mousePosition;
            SpellCastingFX.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
        }
        else
        {
            SpellCastingFX.gameObject.SetActive(false);
        }

        // BattleInProgress is cleared before BattleOver, so the end sequence starts only once even
        // though Update keeps running.
        if(BattleInProgress==true && CheckForBattleEndConditions() == true)
        {
            BattleInProgress = false;
            Cursor.visible =true;
            SpellIconGhost.gameObject.SetActive(false);
            BattleOver();
        }

        if (BattleInProgress == true)
        {
            AntiStallCheck();
        }

        CheckForSpellCast();

        // Space toggles between pause and resume through the special values -10 and 10 of
        // SetCombatSpeed.
        if(Input.GetKeyDown(KeyCode.Space))
        {
            if (Time.timeScale != 0.0f)
            {
                SetCombatSpeed(-10);
            }
            else
            {
                SetCombatSpeed(10);
            }

        }
        // Number keys 1 to 3 set and save a fixed speed.
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            

            SetCombatSpeed(1);

            

        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
           
            SetCombatSpeed(2);

        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            SetCombatSpeed(3);

        }
    }

    /// <summary>
    /// Advances the timer by scaled delta time, so it does not advance while paused and runs faster
    /// at higher speeds. Each time the timer passes the interval, every living enemy gains 2
    /// modified Strength and spawns AntiStallFX at its sprite.
    /// </summary>
    void AntiStallCheck()
    {
        _AntiStallCooldown += Time.deltaTime;
        if(_AntiStallCooldown>AntiStallCooldown)
        {
            _AntiStallCooldown = 0.0f;
            foreach(var enemyunit in AllEnemyUnits)
            {
                enemyunit.GetComponent<UnitAI>().ThisMonster.ModifedMonsterStats.Strength += 2;
                Instantiate(AntiStallFX, enemyunit.GetComponent<UnitAI>().SpriteAnimator.gameObject.transform.position,Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Adds the four spell buttons in a fixed order under SpellGUIHolder.
    /// </summary>
    void AddAllSpellsToGUI()
    {
        AddSpellToGUI(new FortifyHealthSpell());
        AddSpellToGUI(new AttackSpeedSpell());
        AddSpellToGUI(new WeakenSpell());
        AddSpellToGUI(new HurtSpell());
    }

    void AddSpellToGUI(ISpell ThisSpell)
    {
        var AddSpellToGrid = Instantiate(SpellGUIPrefab);
        // Passing false keeps the prefab's local layout, so the grid under the holder can position
        // it.
        AddSpellToGrid.transform.SetParent(SpellGUIHolder.transform, false);
        AddSpellToGrid.GetComponent<SpellGUIItem>().InitSpell(ThisSpell);
    }

    /// <summary>
    /// Resets only the visuals: it hides the ghost icon, shows the cursor and whitens every spell
    /// button. Callers clear SelectedSpell themselves.
    /// </summary>
    public void UnselectAllSpells()
    {
        SpellIconGhost.gameObject.SetActive(false);
        Cursor.visible = true;
        foreach (var spell in SpellGUIHolder.transform.GetComponentsInChildren<SpellGUIItem>())
        {
            spell.gameObject.GetComponent<Image>().color = Color.white;
        }

    }

    /// <summary>
    /// Every frame, a zero-length 2D raycast tests the point under the cursor. If that point is on
    /// a unit, the tooltip shows its monster; if not, the tooltip is hidden. The tooltip object is
    /// found by name on every pass, so it must exist and be active. Yielding 0f waits one frame in
    /// MEC.
    /// </summary>
    IEnumerator<float> _CheckForTooltipMouseoverOnUnits()
    {
        while(true)
        {
            RaycastHit2D FoundHit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (FoundHit && FoundHit.collider.gameObject.GetComponent<UnitAI>())
            {
                GameObject.Find("MonsterCardToolTip").GetComponent<MonsterCardTooltip>().UpdateCardWithThisMonster(FoundHit.collider.gameObject.GetComponent<UnitAI>().ThisMonster);
                
               
            }
            else
            { 
                GameObject.Find("MonsterCardToolTip").GetComponent<MonsterCardTooltip>().Tooltip.SetActive(false);
                
            }



            yield return 0f;
        }
    }

    /// <summary>
    /// In casting mode, a left click on any unit, friend or foe, tries to cast. A click on empty
    /// space does nothing. A right click cancels casting.
    /// </summary>
    void CheckForSpellCast()
    {
        if(SelectedSpell!=null)
        {
            if(Input.GetMouseButtonDown(0))
            {
                
                RaycastHit2D FoundHit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if(FoundHit && FoundHit.collider.gameObject.GetComponent<UnitAI>())
                {
                    // A cast needs enough energy for SpellCost and at least one charge. After a
                    // successful cast SelectedSpell stays set, so the next click can cast again.
                    if(DataManager.Instance.PlayerData.Energy>=SelectedSpell.SpellCost && DataManager.Instance.PlayerData.SpellCharges>0)
                    {
                    DataManager.Instance.PlayerData.Energy -= SelectedSpell.SpellCost;
                    DataManager.Instance.PlayerData.SpellCharges -= 1;
                        SpellCharges.text = DataManager.Instance.PlayerData.SpellCharges.ToString();
                    Debug.Log("Casting Spell on: " + FoundHit.collider.gameObject.GetComponent<UnitAI>().ThisMonster.MonsterName);
                      MasterAudio.PlaySound("MagicCast");
                    SelectedSpell.CastSpellOnTarget(FoundHit.collider.gameObject.GetComponent<UnitAI>());
                    // The health bar is refreshed by hand because the spell may have changed
                    // health or its maximum.
                    FoundHit.collider.gameObject.GetComponent<UnitAI>().HealthBar.UpdateHealthNumbers(FoundHit.collider.gameObject.GetComponent<UnitAI>().ThisMonster.MonsterHealth, FoundHit.collider.gameObject.GetComponent<UnitAI>().ThisMonster.MonsterHealthMax);
                    GameObject.Find("MonsterCardToolTip").GetComponent<MonsterCardTooltip>().RefreshCard();
                        var SpellCastUI = Instantiate(SpellCastPrefab);
                        SpellCastUI.transform.position = FoundHit.collider.gameObject.transform.position + new Vector3(0, 6, 0); ;
                        
                        // The spell name is used as the localization key for the floating text.
                        SpellCastUI.GetComponent<FloatingText>().InitFloatText(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(SelectedSpell.SpellName).Value);

                        

                        // Relic hooks run after the spell has been applied, so they see the
                        // target's changed state.
                        foreach (Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
                        {
                            relic.OnSpellCast(SelectedSpell, FoundHit.collider.gameObject);
                        }

                        GUIController.Instance.RefreshToolbarGUI();

                    }
                    else 
                    {
                        // Each missing resource flashes its own label. Both flash if both are
                        // short. Casting is then cancelled.
                        if(DataManager.Instance.PlayerData.SpellCharges==0)
                        {
                            GUIController.Instance.FlashText(SpellCharges);
                        }
                        if(DataManager.Instance.PlayerData.Energy<SelectedSpell.SpellCost )
                        {
                            GUIController.Instance.FlashText(GUIController.Instance.EnergyText);
                        }
                        MasterAudio.PlaySound("ErrorNoise");
                        SelectedSpell = null;
                        UnselectAllSpells();
                    }
                    
                }
            }

            if(Input.GetMouseButtonDown(1))
            {
                SelectedSpell = null;
                UnselectAllSpells();
                MasterAudio.PlaySound("ErrorNoise");
            }
        }
    }

  

    /// <summary>
    /// Centers the camera horizontally on the first player unit and keeps its y, with z set to -10.
    /// With no player units, the indexing throws and the catch only logs.
    /// </summary>
    void SetCameraToUnitPosition()
    {
        try
        {
            CamContoller.mainCamera.transform.position = new Vector3(AllPlayerUnits[0].transform.position.x, CamContoller.mainCamera.transform.position.y, -10);
        }
        catch { Debug.Log("Player has no units to center camera on!"); }
    }

    void BattleOver()
    {
        SendRemainingEnemiesToTheLeft();
        Timing.RunCoroutine(_EndBattlePhase());
    }

    /// <summary>
    /// The battle ends when either side has no living units left.
    /// </summary>
    bool CheckForBattleEndConditions()
    {
        if(AllEnemyUnits.Count==0 || AllPlayerUnits.Count==0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Surviving enemies are sent toward x = -20, so they walk off to the left while
    /// _EndBattlePhase waits.
    /// </summary>
    void SendRemainingEnemiesToTheLeft()
    {
        foreach (var i in AllEnemyUnits)
        {
            i.GetComponent<UnitAI>().NewTargetLocation(new Vector2(-20,0));
        }
    }


    /// <summary>
    /// Shows a "+amount" popup at the gold label, with a random jump height change from -30 to 49.
    /// It refreshes the label from PlayerData.Gold but adds nothing to it.
    /// </summary>
    public void DisplayGoldPopup(int amount)
    {
        var FloatingText = Instantiate<GameObject>(GUIController.Instance.ToolBarTextPop, GameObject.Find("Canvas").transform);

        FloatingText.transform.position = GUIController.Instance.GoldText.transform.position;
        FloatingText.GetComponent<global::FloatingText>().jumpHeight += UnityEngine.Random.Range(-30, 50);
        FloatingText.GetComponent<global::FloatingText>().InitFloatText("+" + amount.ToString());
        GUIController.Instance.UpdateGoldGUI(DataManager.Instance.PlayerData.Gold);



    }
    /// <summary>
    /// Same popup at the energy label. It refreshes the whole toolbar instead of one value.
    /// </summary>
    public void DisplayEnergyPopup(int amount)
    {
        var FloatingText = Instantiate<GameObject>(GUIController.Instance.ToolBarTextPop, GameObject.Find("Canvas").transform);

        FloatingText.transform.position = GUIController.Instance.EnergyText.transform.position;
        FloatingText.GetComponent<global::FloatingText>().jumpHeight += UnityEngine.Random.Range(-30, 50);
        FloatingText.GetComponent<global::FloatingText>().InitFloatText("+" + amount.ToString());
        GUIController.Instance.RefreshToolbarGUI();


    }

    /// <summary>
    /// Gold from enemies killed in this battle, added to in UnitHasDied. A value above 0 is what
    /// opens the loot panel in _EndBattlePhase.
    /// </summary>
    public int GoldEarned=0;

    public GameObject AntiStallFX;
    public int TempCombatSpeed;

    /// <summary>
    /// Non-null means casting mode. Update shows the effect for it, and CheckForSpellCast reads it
    /// on each click.
    /// </summary>
    public ISpell SelectedSpell;
    public Image SpellIconGhost;
    public GameObject CombatPaused;
    public ParticleSystem SpellCastingFX;

    /// <summary>
    /// Handles a unit's death. Any relic can cancel it by setting PreventsDeath, and the unit is
    /// then left alive. Otherwise the unit is removed from its side's list and the body is turned
    /// into an inactive corpse.
    /// </summary>
    public void UnitHasDied(GameObject ThisMonster)
    {
        bool PreventsDeath = false;
        foreach (Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
        {
           relic.OnDeath(ThisMonster.GetComponent<ICombat>(), ref PreventsDeath);
        }
        if (PreventsDeath == true)
        {
            return;
        }
        


        if(ThisMonster.GetComponent<UnitAI>().UnitDeathSound!=null)
        {
            MasterAudio.PlaySoundAndForget(ThisMonster.GetComponent<UnitAI>().UnitDeathSound);
        }

        if(ThisMonster.GetComponent<UnitAI>().IsPlayerControlled==true)
        {
            // A dead player monster is removed from the saved party, so it is gone for future
            // battles.
            DataManager.Instance.RemoveMonsterFromAdventuringParty(ThisMonster.GetComponent<UnitAI>().ThisMonster);
            AllPlayerUnits.Remove(ThisMonster);
            Camera.main.GetComponent<CameraController>().TriggerVignetteEffect();
        }
        else
        {
            // Gold is a random integer from 65% of the villagers this enemy killed, rounded down,
            // up to one less than the full count. Example: 10 villagers gives 6 to 9 gold. At
            // ritual level 2 or more it is cut to 70% and rounded down, so 9 becomes 6. With 0
            // villagers the range is empty and gives 0.
            int GoldWillGet = UnityEngine.Random.Range((int)(ThisMonster.GetComponent<UnitAI>().VillagersKilledInBattle*0.65f) , ThisMonster.GetComponent<UnitAI>().VillagersKilledInBattle);
            if(DataManager.Instance.PlayerData.RitualLevel>=2)
            {
                GoldWillGet = (int)(GoldWillGet * 0.7f);
            }
        // One floating gold icon is spawned per gold earned.
        for (int i = 0; i < GoldWillGet; i++)
        {
                
            var Floatinggold = Instantiate(FloatingGold);
            Floatinggold.transform.position = ThisMonster.transform.position;
            Floatinggold.GetComponent<FloatingUIImage>().InitFloating(ThisMonster.transform.position + new Vector3(0, 6, 0));


        }
        Instance.GoldEarned += GoldWillGet;
        Camera.main.GetComponent<CameraController>().TriggerShake();
            DataManager.Instance.PlayerData.StatDemonsKilled++;
            AllEnemyUnits.Remove(ThisMonster);
        }
        // Moving the whole hierarchy to the Dead layer and turning off the collider keeps the
        // tooltip and spell raycasts from hitting the corpse.
        if(ThisMonster.GetComponent<UnitAI>().DeathController!=null)
        {
            ThisMonster.GetComponent<UnitAI>().DeathController.InitDeath();
            SetLayerRecursively(ThisMonster, LayerMask.NameToLayer("Dead"));
        }
        if(ThisMonster.GetComponent<UnitAI>().DeathFXPrefab!=null)
        {
            ThisMonster.GetComponent<UnitAI>().DeathFXPrefab.SetActive(true);
        }
        ThisMonster.GetComponent< BoxCollider2D>().enabled = false;

        if (ThisMonster.GetComponent<UnitAI>().SpriteAnimator != null)
        {
            ThisMonster.GetComponent<UnitAI>().SpriteAnimator.enabled = false;
        }
        else
        {
            // Without a SpriteAnimator the unit has no frozen corpse sprite, so the whole object
            // is hidden instead.
            ThisMonster.GetComponent<UnitAI>().gameObject.SetActive(false);
        }

        if(ThisMonster.GetComponent<UnitAI>().NameText!=null)
        {
            ThisMonster.GetComponent<UnitAI>().NameText.gameObject.SetActive(false);
        }
        ThisMonster.GetComponent<UnitAI>().HealthBar.gameObject.SetActive(false);
        if (ThisMonster.GetComponent<UnitAI>().SpriteAnimator != null)
            ThisMonster.GetComponent<UnitAI>().SpriteAnimator.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1;
        // Disabling UnitAI last stops the dead unit's own behaviour after its visuals have been
        // reset.
        ThisMonster.GetComponent<UnitAI>().enabled = false;
    }
    /// <summary>
    /// Sets the layer on obj and on every descendant, depth first. A null object or child is
    /// skipped.
    /// </summary>
    private static void SetLayerRecursively(GameObject obj, int newLayer)
    {
        if (null == obj)
        {
            return;
        }

        obj.layer = newLayer;

        foreach (Transform child in obj.transform)
        {
            if (null == child)
            {
                continue;
            }

            SetLayerRecursively(child.gameObject, newLayer);
        }
    }

    /// <summary>
    /// Spawns one unit per animated monster in the save. The units can be placed but cannot move,
    /// so the player can position them until StartAttack.
    /// </summary>
    public void SpawnAllPlayerUnits()
    {
        AllPlayerUnits.Clear();
        foreach(Monster PlayerHero in DataManager.Instance.PlayerData.AllAnimatedMosters)
        {
          var SpawnedHero =  Instantiate(BasicPlayerUnitPrefab);
            SpawnedHero.transform.position = SpawnPointPlayer.position + new Vector3(UnityEngine.Random.Range(-SpawnRadius, SpawnRadius), 0, 0);
            SpawnedHero.GetComponent<UnitAI>().AllowMovement = false;
            SpawnedHero.GetComponent<UnitAI>().AllowPlacement = true;
            SpawnedHero.GetComponent<UnitAI>().ThisMonster = PlayerHero;
            AllPlayerUnits.Add(SpawnedHero);

        }
    }

    /// <summary>
    /// Starts the fight. It frees both sides to move and attack, locks player placement, and sets
    /// BattleInProgress so the end check and anti-stall timer run.
    /// </summary>
    public void StartAttack()
    {
        MasterAudio.PlaySoundAndForget("BattleStart");
        StartBattleButton.SetActive(false); 
        foreach (var i in AllEnemyUnits)
        {
            i.GetComponent<UnitAI>().AllowMovement = true;
            i.GetComponent<UnitAI>().AllowAttack = true;
        }
        foreach (var i in AllPlayerUnits)
        {
            i.GetComponent<UnitAI>().AllowMovement = true;
            i.GetComponent<UnitAI>().AllowPlacement = false;
            i.GetComponent<UnitAI>().AllowAttack = true;
        }
        BattleInProgress = true;
    }

    /// <summary>
    /// Spawns each enemy named in today's encounter from the GameManager prefab with that
    /// MonsterName. First throws if no prefab has the name.
    /// </summary>
    void SpawnAllEnemyUnits()
    {
        AllEnemyUnits.Clear();

       int i = 0;
       float MoveOver = -1;
        foreach (string ThisEnemy in DataManager.Instance.PlayerData.TodaysEncounter)
        {
            
            var Enemy = Instantiate(GameManager.Instance.AllMonsters.First(x=>x.GetComponent<UnitAI>().ThisMonster.MonsterName==ThisEnemy));
            Enemy.GetComponent<UnitAI>().AllowMovement = false;
            // The first enemy sits 2 units left of the spawn point, and each next one is moved
            // right by the previous collider's width. Example: widths of 2 give offsets -2, 0 and
            // 2.
            Enemy.transform.position = SpawnPointEnemy.position + new Vector3(-1+ MoveOver, 0, 0);
            i++;
            MoveOver += Enemy.GetComponent<BoxCollider2D>().size.x;
            AllEnemyUnits.Add(Enemy);

            
            // The difficulty multipliers below stack on Strength and health. Example: ritual 9 in
            // an enraged boss round gives 1.2 × 1.4 × 1.75 = 2.94, so 100 health becomes 294.
            if (DataManager.Instance.PlayerData.RitualLevel>=4)
            {
                Enemy.GetComponent<UnitAI>().ThisMonster.BaseMonsterStats.Strength *= 1.20f;
                Enemy.GetComponent<UnitAI>().ThisMonster.ModifedMonsterStats.Strength *= 1.20f;
                Enemy.GetComponent<UnitAI>().ThisMonster.MonsterHealthMax *= 1.20f;
                Enemy.GetComponent<UnitAI>().ThisMonster.MonsterHealth *= 1.20f;
            }



            if(DataManager.Instance.PlayerData.BossRound && DataManager.Instance.PlayerData.RitualLevel >= 9)
            {
                Enemy.GetComponent<UnitAI>().ThisMonster.BaseMonsterStats.Strength *= 1.40f;
                Enemy.GetComponent<UnitAI>().ThisMonster.ModifedMonsterStats.Strength *= 1.40f;
                Enemy.GetComponent<UnitAI>().ThisMonster.MonsterHealthMax *= 1.40f;
                Enemy.GetComponent<UnitAI>().ThisMonster.MonsterHealth *= 1.40f;
            }


                // Enraged enemies get ×1.75 from ritual level 1 up, or ×1.5 at level 0. They also
                // get EnragedMaterial on their first child SpriteRenderer.
                if (DataManager.Instance.PlayerData.DemonsAreEnraged == true || DataManager.Instance.PlayerData.DemonsForcedEnraged == true)
            {
                if(DataManager.Instance.PlayerData.RitualLevel>=1)
                {
                    Enemy.GetComponent<UnitAI>().ThisMonster.BaseMonsterStats.Strength *= 1.75f;
                    Enemy.GetComponent<UnitAI>().ThisMonster.ModifedMonsterStats.Strength *= 1.75f;
                    Enemy.GetComponent<UnitAI>().ThisMonster.MonsterHealthMax *= 1.75f;
                    Enemy.GetComponent<UnitAI>().ThisMonster.MonsterHealth *= 1.75f;

                }
                else
                { 
                Enemy.GetComponent<UnitAI>().ThisMonster.MonsterHealthMax *= 1.5f;
                Enemy.GetComponent<UnitAI>().ThisMonster.MonsterHealth *= 1.5f;
                Enemy.GetComponent<UnitAI>().ThisMonster.BaseMonsterStats.Strength *= 1.5f;
                Enemy.GetComponent<UnitAI>().ThisMonster.ModifedMonsterStats.Strength *= 1.5f;
                }
                Enemy.GetComponent<UnitAI>().GetComponentInChildren<SpriteRenderer>().material = EnragedMaterial;
            }
           

        }

        
    }
}
