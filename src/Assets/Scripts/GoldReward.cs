/*
 * Clickable gold loot entry: InitGoldReward stores the amount and writes its localized label, and
 * a click adds that amount to the player's gold, shows the gold popup and reports itself to
 * LootPanelController.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using DG.Tweening;
using TMPro;                  // if you use TMP
using UnityEngine.EventSystems;  // Needed for IPointerClickHandler
using UnityEngine.Localization.Settings;


public class GoldReward : MonoBehaviour, IPointerClickHandler
{
    public TextMeshProUGUI GoldText;
    public int GoldAmount;

    void Start()
    {
        // Shakes its scale gently for 10 seconds after it spawns.
        transform.DOShakeScale(10, 0.05f, 10, 90, true, ShakeRandomnessMode.Full);
    }

    void Update()
    {
        
    }

    public void InitGoldReward(int amount)
    {
        GoldAmount = amount;
        GoldText.text = GoldAmount.ToString() + " " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("BattleScene_Gold").Value;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        MasterAudio.PlaySoundAndForget("Coin");
        DataManager.Instance.PlayerData.Gold += GoldAmount;
        BattleAreaController.Instance.DisplayGoldPopup(GoldAmount);
        LootPanelController.Instance.RewardClicked(this.gameObject);
    }
}
