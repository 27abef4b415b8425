/*
 * Runs the post-battle loot panel. LoadRewards shows and sets up only the reward slots that have
 * something to give. Each click hides its slot, and once all three are hidden the continue
 * button's label changes from collect-all to continue. ContinueToNexxtDay first runs the click
 * handler of any slot still showing. On a boss round it then opens the boss loot panel and hides
 * this one; otherwise it ends the current game phase. One static Instance is kept, and later
 * copies destroy themselves in Awake.
 */
using TMPro;
using UnityEngine;

public class LootPanelController : MonoBehaviour
{
    public static LootPanelController Instance { get; private set; }
    
    public GameObject GoldRewards;
    public GameObject RelicRewards;
    public GameObject PartRewards;
    // buttons
    public TextMeshProUGUI ContinueButtonText;

    void Start()
    {
        ContinueButtonText.text = UnityEngine.Localization.Settings.LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("BattleScene_CollectAll").Value;
    }
    void Awake()
    {
        // Slots start hidden here, so only slots switched on by LoadRewards count as pending.
        GoldRewards.SetActive(false);
        RelicRewards.SetActive(false);
        PartRewards.SetActive(false);
        if (Instance == null)
        {
            Instance = this;
            
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
    void Update()
    {

    }

    public void RewardClicked(GameObject RewardObject)
    {
        RewardObject.SetActive(false);
        // The label changes only when all three slots are hidden, e.g. after the gold and part
        // slots are clicked when no relic was loaded.
        if (GoldRewards.activeSelf == false && RelicRewards.activeSelf == false && PartRewards.activeSelf == false)
        {
            ContinueButtonText.text = UnityEngine.Localization.Settings.LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("BattleScene_Continue").Value;
        }
    }

    // =============================
    // continute btn

    public void ContinueToNexxtDay()
    {
        if (GoldRewards.activeSelf)
        {
            // Runs the slot's own click handler with no event data before the panel moves on.
            GoldRewards.GetComponent<GoldReward>().OnPointerClick(null);
        }
        if (RelicRewards.activeSelf)
        {
            RelicRewards.GetComponent<LootReward>().OnPointerClick(null);
        }
        if (PartRewards.activeSelf)
        {
            PartRewards.GetComponent<LootReward>().OnPointerClick(null);
        }

        if (DataManager.Instance.PlayerData.BossRound)
        {
            BattleAreaController.Instance.BossLootPanel.SetActive(true);
            gameObject.SetActive(false);
        }
        else
        {
            GameManager.Instance.EndCurrentPhase();
        }
    }
    public void LoadRewards(int GoldAmount, IItem Relic, Part PartReward)
    {
        Debug.Log(GoldAmount);
        // Zero or negative gold leaves the gold slot hidden.
        if (GoldAmount > 0)
        {
            Debug.Log(GoldAmount);
            GoldRewards.SetActive(true);
            GoldRewards.GetComponent<GoldReward>().InitGoldReward(GoldAmount);
        }

        if (Relic != null)
        {
            RelicRewards.SetActive(true);
            RelicRewards.GetComponent<LootReward>().InitLootReward(Relic);
            
        }

        if (PartReward != null)
        {
            PartRewards.SetActive(true);
            PartRewards.GetComponent<LootReward>().InitLootReward(PartReward);
        }
    }

}
