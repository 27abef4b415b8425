/*
 * Scene singleton for the boss reward screen. InitBossRewards loads up to three relics into
 * LootReward components on the reward slots and marks each one as boss loot. When a reward is
 * clicked, RewardClicked hides all slots and asks GameManager to end the current phase.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Settings;

public class BossRewardController : MonoBehaviour
{
    public GameObject BossRelicReward1;
    public GameObject BossRelicReward2;
    public GameObject BossRelicReward3;
    public TextMeshProUGUI ContinueButtonText;
    public static BossRewardController Instance { get; private set; }

    void Start()
    {

    }

    void Update()
    {

    }

    void Awake()
    {
        // The first instance becomes Instance. Any later copy destroys its own game object, so
        // Instance keeps pointing at the first one.
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject); // Destroys duplicate instances
        }
    }

    public void InitBossRewards(IItem relic1, IItem relic2, IItem relic3)
    {
        BossRelicReward1.GetComponent<LootReward>().InitLootReward(relic1);
        BossRelicReward1.GetComponent<LootReward>().BossLoot = true;
        BossRelicReward2.GetComponent<LootReward>().InitLootReward(relic2);
        BossRelicReward2.GetComponent<LootReward>().BossLoot = true;
        // When relic3 is null, the third slot is left as it was.
        if (relic3 != null) //2 player sometimes for boss
        {
            BossRelicReward3.GetComponent<LootReward>().InitLootReward(relic3);
            BossRelicReward3.GetComponent<LootReward>().BossLoot = true;
        }
    }

    public void ContinueToNextDay()
    {
        //show the shop screen
        GameManager.Instance.EndCurrentPhase();
    }

    public void RewardClicked(GameObject RewardObject)
    {
        RewardObject.SetActive(false);
        // All three slots are hidden, so only one reward can be taken before moving on.
        BossRelicReward1.SetActive(false);
        BossRelicReward2.SetActive(false);
        BossRelicReward3.SetActive(false);
        ContinueToNextDay();

        ContinueButtonText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("BattleScene_Continue").Value;
    }
}
