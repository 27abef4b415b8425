/*
 * Runs a relic shop that stocks its inventory slots once per day and sells relics for gold on a
 * left click. Start either generates fresh stock, records it in PlayerData.ShopRelics and sets the
 * daily flag, or reloads the stock saved earlier that day. In both paths SetGoldCostTextOnAllItems
 * adds a price label to each filled slot. Update handles a click on a hovered, filled slot. If the
 * player has enough gold, it charges them, adds the relic to the collection, removes it from the
 * saved stock and from the slot, and saves. Otherwise it flashes the gold text and plays error
 * sounds.
 */
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using static GameManager;

public class BearShopManager : MonoBehaviour
{
    public Inventory MainInventory;
    int playerGold;
    public List<GameObject> GoldTextLabels = new List<GameObject>();
    public GameObject GoldTextPrefab;

    void Start()
    {
        //only refresh the shop items once per day
        if (!DataManager.Instance.PlayerData.RelicRefreshedForTheDay)
        {
            GenerateRelics(); //create the items
            // The flag is saved right away, so reopening the shop the same day takes the reload
            // branch and keeps the same stock.
            DataManager.Instance.PlayerData.RelicRefreshedForTheDay = true;
            DataManager.Instance.Save();
        }
        else
        {
            AddSavedRelicsToShop(); //load the relics already in today's stock.
        }
    }

    void AddSavedRelicsToShop() //re-add relics that are in the shop but not bought yet
    {
        foreach (Relic relic in DataManager.Instance.PlayerData.ShopRelics)
        {
            MainInventory.AddItemToInventory(relic);
        }
        SetGoldCostTextOnAllItems();

    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (MainInventory.HoveredSlot != null && MainInventory.HoveredSlot.Item != null)
            {
                var GoldCost = MainInventory.HoveredSlot.Item.GetItemCost();
                if (DataManager.Instance.GetCurrentGold() >= GoldCost)
                {
                    MasterAudio.PlaySoundAndForget("Coin");
                    Destroy(GoldTextLabels[MainInventory.AllInventorySlots.IndexOf(MainInventory.HoveredSlot.gameObject)]);
                    DataManager.Instance.UpdatePlayerGold(DataManager.Instance.GetCurrentGold()-GoldCost);
                    // Each of these steps reads the relic through HoveredSlot.Item, so
                    // RemoveItemFromSlot has to come after them.
                    DataManager.Instance.AddRelicToCollection((Relic)MainInventory.HoveredSlot.Item);
                    ((Relic)MainInventory.HoveredSlot.Item).OnPurchase();
                    MainInventory.HoveredSlot.Item.ClearTooltip();
                    DataManager.Instance.RemoveItemRelicShop((Relic)MainInventory.HoveredSlot.Item);
                    MainInventory.HoveredSlot.RemoveItemFromSlot();
                    GUIController.Instance.RefreshToolbarGUI();
                    GameManager.Instance.AddAllRelicsToRelicZone();
                    DataManager.Instance.Save();
                }
                else
                if (DataManager.Instance.GetCurrentGold() < GoldCost)
                {
                    GUIController.Instance.FlashText(GUIController.Instance.GoldText);
                    MasterAudio.PlaySoundAndForget("ErrorNoise");
                    MasterAudio.PlaySoundAndForget("BearGrowl");
                }
            }
        }
    }

    public void GenerateRelics()
    {
        DataManager.Instance.PlayerData.ShopRelics.Clear();

        // Except with RelicEqualityComparer drops relics the player already owns. Being a set
        // operation, it also drops duplicates.
        List<Relic> AvailableRelics = GameManager.Instance.AllRelics
           .Except(DataManager.Instance.PlayerData.CollectedRelics, new RelicEqualityComparer()) // Remove collected items
           .ToList();

        AvailableRelics = AvailableRelics.Where(x => x.RelicRarity != Rarity.Epic && x.RelicRarity != Rarity.EventOnly).ToList(); //don't sell epic or event-only relics.

        ShuffleList(AvailableRelics);
      
        // Only empty slots are filled, in slot order, each taking the next relic from the shuffled
        // list, so no relic appears twice. If 2 relics are available and 5 slots are empty, 3
        // slots stay empty.
        foreach (var slot in MainInventory.AllInventorySlots)
        {
            if (slot.GetComponent<InventorySlot>().Item == null)
            {
                if (AvailableRelics.Count > 0)
                {
                    Relic chosenRelic = AvailableRelics[0];
                    DataManager.Instance.PlayerData.ShopRelics.Add(chosenRelic);
                    slot.GetComponent<InventorySlot>().AddItemToSlot(chosenRelic);
                    AvailableRelics.RemoveAt(0); // Remove chosen item from list
                }
            }
        }
        DataManager.Instance.Save();
        SetGoldCostTextOnAllItems();
    }

    void ShuffleList<T>(List<T> list)
    {
        // Fisher–Yates shuffle: n walks down from the end, and each position n is swapped with a
        // random index from 0 to n. For 3 items, index 2 is swapped with 0–2, then index 1 with
        // 0–1.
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

    public void SetGoldCostTextOnAllItems()
    {
        //clear out any existing gold text labels
        for (int i = 0; i < GoldTextLabels.Count; i++)
        {
            Destroy(GoldTextLabels[i]);
        }
        // Old labels are destroyed and the list cleared before rebuilding, so each filled slot
        // ends up with exactly one label.
        GoldTextLabels.Clear();
       //now create new labels with the current cost of the loaded items.
        foreach (GameObject slot in MainInventory.AllInventorySlots) 
        {
            if (slot.GetComponent<InventorySlot>().Item!=null)
            {
                GameObject goldlabel = Instantiate(GoldTextPrefab, slot.transform);
                // The label shows the item cost followed by G, so a cost of 120 reads "120G".
                goldlabel.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = slot.GetComponent<InventorySlot>().Item.GetItemCost().ToString()+"G";
                GoldTextLabels.Add(goldlabel);
                goldlabel.GetComponent<GoldText>().AdjustTooltipSize();
            }
        }
    }
}
