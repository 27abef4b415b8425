/*
 * Runs the church shop screen, where the player buys monster parts with gold, locks shop slots
 * across refreshes, composts parts and upgrades the shop with energy. Start either rolls a fresh
 * set of 13 shop parts once per day or rebuilds the saved stock, then loads the player's parts
 * into a second inventory. Each frame, Update sends left clicks to purchase or drag handling and
 * right clicks to locking or quick compost. Shop contents, locked slots, gold, energy and upgrade
 * level live in DataManager's PlayerData, and most changes end with a save. The shop's upgrade
 * level plus any relic bonuses picks a row of rarity weights, which GetRandomItemRarity uses for
 * each rolled part.
 */
using DarkTonic.MasterAudio;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity.Profiling;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MonsterPartShop : MonoBehaviour
{
    public static MonsterPartShop Instance { get; private set; }
    public int PlayerGold = 100;
    public TMPro.TextMeshProUGUI PlayerGoldText;
    public Inventory MonsterShopInventory;
    public Inventory PlayerInventory;
    public GameObject GoldTextPrefab;
    public List<GameObject> GoldTextLabels = new List<GameObject>();
    public Compost CompostBucket;

    public List<ItemRarity> ItemRarities = new List<ItemRarity>();
    private RandomPartGenerator _randomPartGenerator = new RandomPartGenerator();

    private List<Inventory> allInventories;
    private Inventory selectedInventory;

    public GameObject LockGUI;
    public GameObject LockPrefab;

    public Sprite LockSprite;
    public Sprite UnlockSprite;
    private int CurrentShopLevel;
    public ScrollRect PlayerInventoryScrollRect; // Drag the scroll view here
    public GameObject UpgradeButton;

    private int MaxPlayerPurchasedUpgrades = 5;

    private InventorySlot LastHoveredSlot;
    public GameObject PartDropFX;

    public Sprite Upgrade1;
    public Sprite Upgrade2;
    public Sprite Upgrade3;
    public Sprite Upgrade4;
    public Sprite Upgrade5;
    public GameObject Shovel;

    /// <summary>
    /// Keeps the first instance as the singleton; any later copy destroys its own GameObject, so
    /// Instance keeps pointing at the original.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        // Player inventory comes first, so GetInventoryUnderMouse returns it whenever both
        // inventories report a hovered slot.
        allInventories = new List<Inventory>
        {
            PlayerInventory,
            MonsterShopInventory
        };

        // The shovel object is shown only when a collected relic reports the name
        // Relic_GraveShovel.
        if (DataManager.Instance.PlayerData.CollectedRelics.Any(x => x.GetRelicName() == "Relic_GraveShovel"))
        {
            Shovel.SetActive(true);

        }
        else
        {
            Shovel.SetActive(false);

        }

        // The random roll happens only on the first visit since the daily flag was cleared; later
        // visits rebuild the same stock and locks from the save.
        if (DataManager.Instance.PlayerData.ChurchHasRefreshedForDay == false)
        {
            ConfigureItemSpawnWeighting(CalculateCurrentShopTier());
            PopulateShopWithRandomParts(13);
            DataManager.Instance.PlayerData.ChurchHasRefreshedForDay = true;
            DataManager.Instance.Save();
        }
        else
        {
            LoadShopDataFromSaveFile();
        }

        // Sets the weights again so that later refreshes and upgrades in this visit roll from the
        // current tier.
        ConfigureItemSpawnWeighting(CalculateCurrentShopTier());
        LoadPlayerInventoryIntoShop();

        if (DataManager.Instance.PlayerData.ShopUpgradeLevel >= MaxPlayerPurchasedUpgrades)
        {
            UpgradeButton.SetActive(false);
        }
        ChangeBGToUpgradeLevel();
    }

    void Update()
    {
        // A left click on an occupied shop slot buys it; the same click is then also passed to the
        // drag handling below, which only acts on player inventory selections.
        if (Input.GetMouseButtonDown(0) && MonsterShopInventory.HoveredSlot != null && MonsterShopInventory.HoveredSlot.Item != null)
        {
           AttemptPurchase(MonsterShopInventory.HoveredSlot);
        }

        ClickAndDragItem();

        if (Input.GetMouseButtonDown(1) && MonsterShopInventory.HoveredSlot != null && MonsterShopInventory.HoveredSlot.Item != null)
        {
            MasterAudio.PlaySoundAndForget("Lock");
            LockItem();
        }

        // Quick compost does the same as dropping a part on the compost bucket: the part leaves
        // the saved inventory, relics are notified, and the tooltip is cleared before the slot is
        // emptied.
        if (Input.GetMouseButtonDown(1) && PlayerInventory.HoveredSlot != null && PlayerInventory.HoveredSlot.Item != null && OptionsMenuController.Instance.PlayerGameSettings.QuickCompostEnabled)
        {
            MasterAudio.PlaySoundAndForget("Compost");
            DataManager.Instance.RemoveItemFromPlayerInventory(PlayerInventory.HoveredSlot.Item);

            foreach (Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
            {
                relic.OnOrganComposted(PlayerInventory.HoveredSlot.Item as Part);
            }

            PlayerInventory.HoveredSlot.Item.ClearTooltip();
            PlayerInventory.HoveredSlot.RemoveItemFromSlot();
        }

        //Play SFX when changing slot
        if (GetInventoryUnderMouse() != null && GetInventoryUnderMouse().HoveredSlot != null && GetInventoryUnderMouse().HoveredSlot != LastHoveredSlot)
        {
            LastHoveredSlot = GetInventoryUnderMouse().HoveredSlot;

            if (LastHoveredSlot.Item != null)
            {
                MasterAudio.PlaySoundAndForget("ShopMouseOver", 0.7f);
            }
        }
    }

    /// <summary>
    /// Level 0 and any level above 5 leave the current background sprite unchanged; levels 1 to 5
    /// each pick their own sprite.
    /// </summary>
    private void ChangeBGToUpgradeLevel()
    {

        Debug.Log("ChagneBG");
        if (DataManager.Instance.PlayerData.ShopUpgradeLevel == 0)
        {
            return;
        }
        if (DataManager.Instance.PlayerData.ShopUpgradeLevel == 1)
        {
            GetComponent<Image>().sprite = Upgrade1;
        }
        if (DataManager.Instance.PlayerData.ShopUpgradeLevel == 2)
        {
            GetComponent<Image>().sprite = Upgrade2;
        }
        if (DataManager.Instance.PlayerData.ShopUpgradeLevel == 3)
        {
            GetComponent<Image>().sprite = Upgrade3;
        }
        if (DataManager.Instance.PlayerData.ShopUpgradeLevel == 4)
        {
            GetComponent<Image>().sprite = Upgrade4;
        }
        if (DataManager.Instance.PlayerData.ShopUpgradeLevel == 5)
        {
            GetComponent<Image>().sprite = Upgrade5;
        }
    }

    /// <summary>
    /// Starts from the purchased upgrade level and lets each relic adjust it through the ref
    /// parameter. The result is also kept in CurrentShopLevel, which UpgradeShop reads after
    /// calling this.
    /// </summary>
    private int CalculateCurrentShopTier()
    {
        CurrentShopLevel = DataManager.Instance.PlayerData.ShopUpgradeLevel;

        foreach (Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
        {
            relic.OnCalculateTotalShopUpgrades(ref CurrentShopLevel);
        }
        return CurrentShopLevel;
    }

    private void ClickAndDragItem()
    {

        if (Input.GetMouseButtonDown(0))
        {
            HandleMouseButtonDown();
        }
        if (Input.GetMouseButton(0))
        {
            HandleMouseButtonHold();
        }
        if (Input.GetMouseButtonUp(0))
        {
            HandleMouseButtonUp();
        }
    }

    private void HandleMouseButtonDown()
    {
        // Vertical scrolling is turned off while a drag may be happening so the scroll view
        // doesn't move with the pointer; HandleMouseButtonUp turns it back on.
        PlayerInventoryScrollRect.vertical = false;
        selectedInventory = GetInventoryUnderMouse();
        HandleItemSelection(PlayerInventory);
    }

    private Inventory GetInventoryUnderMouse()
    {
        foreach (var inventory in allInventories)
        {
            if (inventory.HoveredSlot != null)
            {
                return inventory;
            }
        }
        return null;
    }

    private void HandleMouseButtonHold()
    {
        // Only the player inventory supports dragging; shop items are bought by clicking instead.
        UpdateGhostPosition(PlayerInventory);
    }

    private void UpdateGhostPosition(Inventory inventory)
    {
        if (inventory.SelectedItem == null) return;
        // The screen position is converted with the main camera and stored in a Vector2, which
        // drops the depth value.
        Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        inventory.SelectedSlotGhost.transform.position = point;
    }

    /// <summary>
    /// Decides where a dragged part ends up: the compost bucket, a player slot, or back in the slot
    /// it came from.
    /// </summary>
    private void HandleMouseButtonUp()
    {
        PlayerInventoryScrollRect.vertical = true;
        if (PlayerInventory.SelectedItem != null)
        {
            if (CompostBucket.IsMouseOver)
            {
                // A composted part is not put back into any slot, so it leaves both the view and
                // the saved inventory.
                Debug.Log("Remove item");
                MasterAudio.PlaySoundAndForget("Compost");
                DataManager.Instance.RemoveItemFromPlayerInventory(PlayerInventory.SelectedItem);

                foreach (Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
                {
                    relic.OnOrganComposted(PlayerInventory.SelectedItem as Part);
                }
            }
            else if (GetInventoryUnderMouse() == PlayerInventory)
            {
                if (PlayerInventory.HoveredSlot.Item == null)
                {
                    PlayerInventory.HoveredSlot.AddItemToSlot(PlayerInventory.SelectedItem);
                    MasterAudio.PlaySoundAndForget("PartSplat1");
                    Instantiate(PartDropFX, PlayerInventory.HoveredSlot.transform.position, Quaternion.identity);

                }
                else if (PlayerInventory.HoveredSlot.Item != null)
                {
                    // Swap: the item in the target slot moves to the slot the drag started from,
                    // then the dragged item takes the target slot.
                    PlayerInventory.SelectedSlot.AddItemToSlot(PlayerInventory.HoveredSlot.Item);
                    PlayerInventory.HoveredSlot.AddItemToSlot(PlayerInventory.SelectedItem);
                    Instantiate(PartDropFX, PlayerInventory.HoveredSlot.transform.position, Quaternion.identity);
                    MasterAudio.PlaySoundAndForget("PartSplat1");

                }

            }
            else
            {
                // Dropped anywhere else, including over the shop, the part goes back to its origin
                // slot.
                PlayerInventory.SelectedSlot.AddItemToSlot(PlayerInventory.SelectedItem);
                MasterAudio.PlaySoundAndForget("PartSplat1");
            }
        }

        PlayerInventory.SelectedItem = null;
        PlayerInventory.SelectedSlotGhost.enabled = false;
        // Saves on every left button release, even when nothing was being dragged.
        DataManager.Instance.Save();
    }

    private void HandleItemSelection(Inventory inventory)
    {
        // Acts only when the inventory already holds a selected item; the item is lifted out of
        // its slot and shown as a ghost sprite that follows the pointer.
        if (inventory.SelectedItem == null) return;
        inventory.SelectedItem.ClearTooltip();
        inventory.SelectedSlot.RemoveItemFromSlot();
        inventory.SelectedSlotGhost.sprite = inventory.SelectedItem.GetItemIcon();
        inventory.SelectedSlotGhost.enabled = true;
    }

    /// <summary>
    /// Each row holds the weights for the five rarities at one shop tier, from tier 0 to 6. For
    /// tier 0 the weights are 100 and 20 with the rest 0, so only the first two rarities can
    /// appear, at about 83% and 17%.
    /// </summary>
    private void ConfigureItemSpawnWeighting(int level)
    {
        int[][] weightings = new int[][]{
            new int[]{100, 20, 0, 0, 0}, // Level 0 results
            new int[]{80, 30, 10, 2, 1}, // Level 1
            new int[]{60, 40, 25, 5, 2}, // Level 2
            new int[]{40, 75, 30, 10, 3}, // Level 3
            new int[]{20, 60, 40, 20, 6}, // Level 4
            new int[]{5, 40, 50, 30, 10}, // Level 5
            new int[]{0, 30, 60, 40, 15} // Level 6
        };

        // Tiers outside 0 to 6 only log and return, so the rarities keep whatever weights they had
        // before.
        if (level < 0 || level >= weightings.Length)
        {
            Debug.Log("Unknown level");
            return;
        }

        // Weights are assigned by position, so the order of ItemRarities must match the column
        // order; extra rarities beyond five keep their own weights.
        for (int index = 0; index < ItemRarities.Count && index < weightings[level].Length; index++)
        {
            ItemRarities[index].SpawnWeighting = weightings[level][index];
        }
    }

    public void LockItem()
    {
        Debug.Log("Lock Stuff");

        // A slot counts as locked when a saved entry has its index. The matching entry is then
        // looked up by the part's ItemID to destroy its icon and remove it.
        if (DataManager.Instance.PlayerData.LockedSlots.Any(x => x.index == MonsterShopInventory.AllInventorySlots.IndexOf(MonsterShopInventory.HoveredSlot.gameObject)))
        {
            Debug.Log("UNLOCK");
            Destroy(DataManager.Instance.PlayerData.LockedSlots.First(x => x.ThisItem.ItemID == (MonsterShopInventory.HoveredSlot.Item as Part).ItemID).Lockicon);
            DataManager.Instance.PlayerData.LockedSlots.Remove(DataManager.Instance.PlayerData.LockedSlots.First(x => x.ThisItem.ItemID == (MonsterShopInventory.HoveredSlot.Item as Part).ItemID));
            MonsterShopInventory.HoveredSlot.DisableThisSlot(false);
        }
        else
        {
            Debug.Log("Lock this item: " + MonsterShopInventory.HoveredSlot);
            // The saved entry records the slot position, the icon instance parented to the slot,
            // and the part, so the part can be put back into the same position on the next
            // refresh.
            LockedSlot lockedSlot = new LockedSlot();
            lockedSlot.index = MonsterShopInventory.AllInventorySlots.IndexOf(MonsterShopInventory.HoveredSlot.gameObject);
            lockedSlot.Lockicon = Instantiate(LockPrefab, MonsterShopInventory.HoveredSlot.transform);
            lockedSlot.ThisItem = MonsterShopInventory.HoveredSlot.Item as Part;
            DataManager.Instance.PlayerData.LockedSlots.Add(lockedSlot);

            MonsterShopInventory.HoveredSlot.DisableThisSlot(true);
            

        }
        DataManager.Instance.Save();
    }

    public ItemRarity GetRandomItemRarity()
    {
        // Picks a rarity in proportion to its weight. Example at tier 0: the total is 120, and a
        // roll of 105 fails the first check because 105 is not below 100, drops to 5, and passes
        // the check against 20, so the second rarity is returned.
        int totalWeighting = ItemRarities.Sum(rarity => rarity.SpawnWeighting);
        if (totalWeighting == 0)
        {
            Debug.LogError("The sum of all spawn weightings is zero.");
            return null; // Not enough weighting to pick anything.
        }

        int randomWeight = UnityEngine.Random.Range(0, totalWeighting);

        foreach (ItemRarity rarity in ItemRarities)
        {
            if (randomWeight < rarity.SpawnWeighting)
            {
                return rarity;
            }
            randomWeight -= rarity.SpawnWeighting;
        }

        Debug.LogError("Error in weighted random selection logic.");
        return null;
    }

    private void PopulateShopWithRandomParts(int numberOfParts)
    {
        // The saved shop list is rebuilt from scratch, so it ends up holding exactly the parts
        // added in this loop.
        DataManager.Instance.PlayerData.ChurchShopInventoryitems.Clear(); // Clear the current inventory in preparation for refreshing 

        for (int i = 0; i < numberOfParts; i++)
        {
            // A random part is rolled for every position, even when a locked part will replace it.
            Part part = _randomPartGenerator.GenerateRandomPart(GetRandomItemRarity().RarityLevel);

            // Get the LockedSlot object from the list, or null if not found
            LockedSlot foundLockedSlot = DataManager.Instance.PlayerData.LockedSlots.FirstOrDefault(x => x.index == i);

            // Now safely call the method without causing a NullReferenceException
            if (foundLockedSlot != null)
            {
                // A lock saved for loop position i puts its stored part back instead of the new
                // roll, so locked parts survive the refresh.
                part = DataManager.Instance.PlayerData.LockedSlots.FirstOrDefault(x => x.index == i).ThisItem;
            }

            LockedSlot foundLockedSlotCheck = DataManager.Instance.PlayerData.LockedSlots.FirstOrDefault(x => x.index == i);
            // AddItemToInventory returns the slot GameObject that received the part;
            // LockAndDisableSlot acts on it only when position i has a lock.
            LockAndDisableSlot(MonsterShopInventory.AddItemToInventory(part), foundLockedSlotCheck);

            // Add the item to the shop inventory using DataManager
            DataManager.Instance.AddItemToChurchInventory(part);
        }
        DataManager.Instance.Save();
        UpdateGoldCostLabels(); // Refresh UI
    }

    private void LockAndDisableSlot(GameObject ThisSlot, LockedSlot ThisLockedSlot)
    {
        if (ThisSlot == null || ThisLockedSlot == null)
        {
            // Handle the null case as needed
            return;
        }

        // The lock's index is rewritten from the slot the part actually landed in, and a new icon
        // is created because removeLocksForRefresh destroyed the old one.
        ThisLockedSlot.index = MonsterShopInventory.AllInventorySlots.IndexOf(ThisSlot);
        ThisLockedSlot.Lockicon = Instantiate(LockPrefab, ThisSlot.transform);

        ThisSlot.GetComponent<InventorySlot>().DisableThisSlot(true);
    }

    private void LoadShopDataFromSaveFile()
    {
        // Slots are created before the saved items are added; occupied slots are enabled first so
        // no leftover disabled state carries over.
        MonsterShopInventory.CreateInventorySlots();
        foreach (GameObject slot in MonsterShopInventory.AllInventorySlots)
        {
            if (slot.GetComponent<InventorySlot>().Item != null)
            {
                slot.GetComponent<InventorySlot>().DisableThisSlot(false);
            }
        }

        foreach (IItem item in DataManager.Instance.PlayerData.ChurchShopInventoryitems)
        {
            MonsterShopInventory.AddItemToInventory(item);
            Debug.Log("Adding items");

            // Locks are matched to items by ItemID, and the slot is found by reference equality
            // with the item just added. The lock's icon and index are then refreshed for that
            // slot.
            if (DataManager.Instance.PlayerData.LockedSlots.Any(x => x.ThisItem.ItemID == (item as Part).ItemID))
            {
                Debug.Log("Locking items");

                GameObject parentObject = MonsterShopInventory.AllInventorySlots.First(x => x.GetComponent<InventorySlot>().Item == item); //refind the slot
                DataManager.Instance.PlayerData.LockedSlots.First(x => x.ThisItem.ItemID == (item as Part).ItemID).Lockicon = Instantiate(LockPrefab, parentObject.transform);
                DataManager.Instance.PlayerData.LockedSlots.First(x => x.ThisItem.ItemID == (item as Part).ItemID).index = MonsterShopInventory.AllInventorySlots.IndexOf(parentObject);

                parentObject.GetComponent<InventorySlot>().DisableThisSlot(true);
            }
        }
        UpdateGoldCostLabels();
    }

    private void LoadPlayerInventoryIntoShop()
    {
        PlayerInventory.CreateInventorySlots();
        foreach (GameObject slot in PlayerInventory.AllInventorySlots)
        {
            if (slot.GetComponent<InventorySlot>().Item != null)
            {
                slot.GetComponent<InventorySlot>().DisableThisSlot(false);
            }
        }
        // Only Part items from the saved player inventory are shown here; any other item types are
        // skipped.
        foreach (IItem item in DataManager.Instance.PlayerData.PlayerInventoryItems.Where(x => x is Part))
        {
            PlayerInventory.AddItemToInventory(item);
         

        }
    }

    /// <summary>
    /// Throws away every existing label and creates one per occupied shop slot, in slot order,
    /// showing the cost with a G suffix; for example, a cost of 25 shows as 25G.
    /// </summary>
    public void UpdateGoldCostLabels()
    {
        foreach (GameObject label in GoldTextLabels)
        {
            Destroy(label); // Destroy old labels
        }
        GoldTextLabels.Clear(); // Clear list for new labels

        foreach (GameObject slot in MonsterShopInventory.AllInventorySlots)
        {
            InventorySlot invSlot = slot.GetComponent<InventorySlot>();
            if (invSlot.Item != null)
            {
                GameObject newGoldLabel = Instantiate(GoldTextPrefab, slot.transform);
                newGoldLabel.GetComponent<GoldText>().AdjustTooltipSize();
                newGoldLabel.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = invSlot.Item.GetItemCost() + "G";
                GoldTextLabels.Add(newGoldLabel); // Add to list to keep track
            }
        }
    }

    public void UpdatePlayerGoldUI()
    {
        PlayerGoldText.text = "Gold: " + DataManager.Instance.GetCurrentGold();
    }

    private void AttemptPurchase(InventorySlot selectedSlot)
    {        
        int itemCost = selectedSlot.Item.GetItemCost();
        // A purchase is refused when gold is below the cost, or when the saved player item count
        // equals the number of player slots, which means the inventory is full. Example: with 30
        // gold a part costing 45 is refused and the gold text flashes; a full inventory only plays
        // the error sound.
        if (DataManager.Instance.GetCurrentGold() < itemCost || DataManager.Instance.PlayerData.PlayerInventoryItems.Count == PlayerInventory.AllInventorySlots.Count)
        {
            MasterAudio.PlaySoundAndForget("ErrorNoise");
            if (DataManager.Instance.GetCurrentGold() < itemCost)
            {
                GUIController.Instance.FlashText(GUIController.Instance.GoldText);
            } 
            return;
        }

        MasterAudio.PlaySoundAndForget("Coin");
        MasterAudio.PlaySoundAndForget("PartSplat1");

        // Gold is taken off first, then the part moves into the player view and the saved player
        // list and leaves the saved church list.
        DataManager.Instance.UpdatePlayerGold(DataManager.Instance.GetCurrentGold() - itemCost);
        selectedSlot.Item.ClearTooltip();
        GameObject newObject = PlayerInventory.AddItemToInventory(selectedSlot.Item);
        Instantiate(PartDropFX, newObject.transform.position, Quaternion.identity);
        DataManager.Instance.AddItemToPlayerInventory(selectedSlot.Item);
        DataManager.Instance.RemoveItemFromChurchInventory(selectedSlot.Item);

        // Relies on GoldTextLabels being in the same order as the shop slots, so the slot's
        // position also picks its label.
        Destroy(GoldTextLabels[MonsterShopInventory.AllInventorySlots.IndexOf(selectedSlot.gameObject)]);

        // Buying a locked part also removes its lock entry and icon, so the lock is not applied
        // again on the next refresh.
        if (DataManager.Instance.PlayerData.LockedSlots.Any(x => x.index == MonsterShopInventory.AllInventorySlots.IndexOf(MonsterShopInventory.HoveredSlot.gameObject)))
        {
            Debug.Log("removing lock icon");
            Destroy(DataManager.Instance.PlayerData.LockedSlots.First(x => x.ThisItem.ItemID == (MonsterShopInventory.HoveredSlot.Item as Part).ItemID).Lockicon);
            DataManager.Instance.PlayerData.LockedSlots.Remove(DataManager.Instance.PlayerData.LockedSlots.First(x => x.ThisItem.ItemID == (MonsterShopInventory.HoveredSlot.Item as Part).ItemID));
        }

        selectedSlot.RemoveItemFromSlot();
        // Clearing the hovered slot keeps the later checks in this same Update from acting on the
        // slot that was just emptied.
        MonsterShopInventory.HoveredSlot = null;
        DataManager.Instance.Save();
    }

    public void CloseShop()
    {
        this.gameObject.SetActive(false);
    }

    public void UpgradeShop()
    {
        int NextUpgradeCost = DataManager.Instance.GetNextChurchShopUpgradeCost();

        // An upgrade is refused when energy is below the next cost or the purchased level has
        // already reached the cap of 5; only the energy case flashes the energy text.
        if (DataManager.Instance.PlayerData.Energy < NextUpgradeCost || DataManager.Instance.PlayerData.ShopUpgradeLevel >= MaxPlayerPurchasedUpgrades)
        {
            MasterAudio.PlaySoundAndForget("ErrorNoise");
            if (DataManager.Instance.PlayerData.Energy < NextUpgradeCost)
            {
                GUIController.Instance.FlashText(GUIController.Instance.EnergyText);
            }
        }
        else
        {
            // Any copy of the upgrade sound that is still playing is stopped first, so quick
            // repeated upgrades don't pile up.
            MasterAudio.StopAllOfSound("AllocateMetaProg");
            MasterAudio.PlaySoundAndForget("AllocateMetaProg");

            DataManager.Instance.PlayerData.Energy -= NextUpgradeCost;
            DataManager.Instance.PlayerData.ShopUpgradeLevel++;
            // The level is raised before the tier is recalculated, so the new weights and the free
            // refresh below already use the higher tier, relic bonuses included.
            CalculateCurrentShopTier();
            ChangeBGToUpgradeLevel();

            DataManager.Instance.Save();
            ConfigureItemSpawnWeighting(CurrentShopLevel);
            RefreshShop(true);
            GUIController.Instance.RefreshToolbarGUI();

            if (DataManager.Instance.PlayerData.ShopUpgradeLevel >= MaxPlayerPurchasedUpgrades)
            {
                UpgradeButton.SetActive(false);
                // At the cap the upgrade button and its tooltip background are hidden; below the
                // cap the tooltip shows the next cost between two localized text fragments.
                GameObject.Find("TextToolTip").GetComponent<TextToolTip>().background.gameObject.SetActive(false);
            }
            else
            {
                GameObject.Find("TextToolTip").GetComponent<TextToolTip>().tooltipText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Church_Tooltip_Upgrade_P1").Value + " " + DataManager.Instance.GetNextChurchShopUpgradeCost() + " " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Church_Tooltip_Upgrade_P2").Value;
            }
        }
    }

    public void RefreshShop(bool Freerefresh)
    {
        // A free refresh is used after an upgrade. The paid path costs 10 energy, so for example
        // 12 energy leaves 2, and anything below 10 is refused.
        if (Freerefresh == true)
        {
            removeLocksForRefresh();
            MonsterShopInventory.RemoveAllInventoryItems();
            PopulateShopWithRandomParts(13);
            DataManager.Instance.Save();
        }
        else
        {
            if (DataManager.Instance.PlayerData.Energy >= 10)
            {
                removeLocksForRefresh();

                DataManager.Instance.PlayerData.Energy -= 10;
                GUIController.Instance.RefreshToolbarGUI();
                MonsterShopInventory.RemoveAllInventoryItems();
                PopulateShopWithRandomParts(13);
                DataManager.Instance.Save();
                MasterAudio.StopAllOfSound("RemoveMetaProg");
                MasterAudio.PlaySoundAndForget("RemoveMetaProg");
            }
            else
            {
                MasterAudio.PlaySoundAndForget("ErrorNoise");
                GUIController.Instance.FlashText(GUIController.Instance.EnergyText);
            }
        }

    }

    /// <summary>
    /// Only the lock icons are destroyed; the saved lock entries stay so
    /// PopulateShopWithRandomParts can put the locked parts back and create new icons.
    /// </summary>
    private void removeLocksForRefresh()
    {
        foreach (LockedSlot ls in DataManager.Instance.PlayerData.LockedSlots)
        {
            Destroy(ls.Lockicon);
        }
    }

    /// <summary>
    /// Reorders the parts in one inventory by a chosen stat, from highest to lowest, and breaks
    /// ties by higher cost first. Example: two parts that both have Strength 5 and cost 30 and 20
    /// come out in that order. An unknown stat logs an error and keeps the original order.
    /// </summary>
    public void SortInventoryPartsByStat(AttributeStat ThisStat, Inventory ThisInventory)
    {
        Debug.Log("sorting stats");
        List<Part> parts = new List<Part>();
        foreach (var inventorySlot in ThisInventory.AllInventorySlots)
        {
            InventorySlot slot = inventorySlot.GetComponent<InventorySlot>();
            
            if (slot.Item != null)
            {
                parts.Add(slot.Item as Part);
            }
        }


        // Sort based on the specified stat in descending order

        switch (ThisStat)
        {
            case AttributeStat.Strength:
                parts = parts.OrderByDescending(part => part.TotalAttributeStats.Strength)
                                 .ThenByDescending(part => part.GetItemCost())
                                 .ToList();
                break;
            case AttributeStat.Constitution:
                parts = parts.OrderByDescending(part => part.TotalAttributeStats.Constitution)
                                 .ThenByDescending(part => part.GetItemCost())
                                 .ToList();
                break;
            case AttributeStat.Dexterity:
                parts = parts.OrderByDescending(part => part.TotalAttributeStats.Dexterity)
                                 .ThenByDescending(part => part.GetItemCost())
                                 .ToList();
                break;
            case AttributeStat.Endurance:
                parts = parts.OrderByDescending(part => part.TotalAttributeStats.Endurance)
                                 .ThenByDescending(part => part.GetItemCost())
                                 .ToList();
                break;
            case AttributeStat.Luck:
                parts = parts.OrderByDescending(part => part.TotalAttributeStats.Luck)
                                 .ThenByDescending(part => part.GetItemCost())
                                 .ToList();
                break;
            default:
                Debug.LogError("Unknown stat type");
                break;
        }

        ThisInventory.RemoveAllInventoryItems();
        // Only the shop's saved list is rewritten in the new order; the player's saved list is
        // left as it is.
        if (ThisInventory == MonsterShopInventory)
        {
            //Add the new sorted order of parts
            DataManager.Instance.PlayerData.ChurchShopInventoryitems.Clear();
            DataManager.Instance.PlayerData.ChurchShopInventoryitems.AddRange(parts);
        }


        foreach (Part part in parts)
        {
            GameObject newSlot = ThisInventory.AddItemToInventory(part);
            // Locked parts follow their part to its new slot: the old icon is destroyed, and
            // LockAndDisableSlot creates a new one and updates the saved index.
            LockedSlot lockedPart = DataManager.Instance.PlayerData.LockedSlots.FirstOrDefault(x => x.ThisItem.ItemID == part.ItemID);
            if (lockedPart != null)
            {
                Destroy(lockedPart.Lockicon);
                LockAndDisableSlot(newSlot, lockedPart);
            }
        }

        DataManager.Instance.Save();
        UpdateGoldCostLabels();
    }
}
