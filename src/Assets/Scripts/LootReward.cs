/*
 * Shows one reward item on a loot panel and turns a click into a pickup. InitLootReward must run
 * before any pointer event, because every handler uses ItemLoot. On click, a Relic is added to the
 * collected relics and the relic zone is rebuilt, while a Part goes to the player inventory.
 * BossLoot then picks whether LootPanelController or BossRewardController is told which reward was
 * taken.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using TMPro;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

public class LootReward : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    //Item Loot
    public IItem ItemLoot;

    //Name of the loot
    public TextMeshProUGUI LootName;

    //Image of the loot
    public Image LootImage;

    //Was this from a boss
    public bool BossLoot;

    private void Start()
    {
        // Shakes the scale slightly (strength 0.03) over 5 seconds when the reward first appears.
        transform.DOShakeScale(5, 0.03f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The item's name is also its key in the localization table, so the label shows the translated
    /// name and not the raw key.
    /// </summary>
    public void InitLootReward(IItem ThisItem)
    {
        ItemLoot = ThisItem;
        Debug.Log(ItemLoot.GetItemName());

        //Learn the stats
        LootName.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(ItemLoot.GetItemName()).Value;

        //Now try to load the icon
        LootImage.sprite = ThisItem.GetItemIcon();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The Relic and Part checks are separate, so each matching branch runs.
        if (ItemLoot is Relic)
        {
            DataManager.Instance.PlayerData.CollectedRelics.Add((Relic)ItemLoot);
            GameManager.Instance.AddAllRelicsToRelicZone();
        }

        if(ItemLoot is Part)
        {
            DataManager.Instance.AddItemToPlayerInventory(ItemLoot);
        }

        
        // The pointer is still over the reward when it is clicked, so the tooltip is cleared here
        // before the controller receives the object.
        ItemLoot.ClearTooltip();
        MasterAudio.PlaySoundAndForget("Coin", 1);
        if (!BossLoot)
        {
            LootPanelController.Instance.RewardClicked(this.gameObject);
        }
        else
        {
            BossRewardController.Instance.RewardClicked(this.gameObject);
        }
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        ItemLoot.DisplayTooltip();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        ItemLoot.ClearTooltip();
    }
}
