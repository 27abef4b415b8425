using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;

/// <summary>
/// Sells weapons and armour for Iron. It also handles drag and drop in the player inventory and
/// scrapping into the bucket.
/// </summary>
public class BlackSmithController : MonoBehaviour
{
    public Inventory BlacksmithInventory;
    public Inventory PlayerInventory;
    List<IItem> AllItems = new List<IItem>();
    public List<GameObject> GoldTextLabels = new List<GameObject>();
    public GameObject GoldTextPrefab;
    /// <summary>
    /// Upgrade level cap. At this level the upgrade button is hidden.
    /// </summary>
    int MaxPlayerPurchasedUpgrades = 3;

    public GameObject UpgradeButton;
    public Compost ScrapBucket;
    

    void Start()
    {
        //only refresh the shop items once per day.
        if (!DataManager.Instance.PlayerData.BlackSmithHadRefreshedForDay)
        {
            CreateBSItemsForToday();
            DataManager.Instance.PlayerData.BlackSmithHadRefreshedForDay = true;
            DataManager.Instance.Save();
        }
        else
        {
            LoadBlacksmithInventory();
        }
        LoadPlayerInventory();

        if (DataManager.Instance.PlayerData.BlacksmithUpgradeLevel >= MaxPlayerPurchasedUpgrades)
        {
            UpgradeButton.SetActive(false); //hide upgrade button because they have max upgrages. Other options include changing the text on the button when the max is reached.
        }
    }

    /// <summary>
    /// The pool grows with upgrade level: 5 items at level 0, 7 at 1, 9 at 2, 11 at 3 or more.
    /// </summary>
    void LoadBlacksmithItems()
    {
        AllItems.Clear();
        IItem mySword = new Sword();
        IItem myDagger = new Dagger();
        IItem mySpear = new Spear();
        IItem myCrossBow = new Crossbow();
        IItem myMetalArmor = new MetalArmor();

        AllItems.Add(mySword);
        AllItems.Add(myDagger);
        AllItems.Add(mySpear);
        AllItems.Add(myCrossBow);
        AllItems.Add(myMetalArmor);

        if (DataManager.Instance.PlayerData.BlacksmithUpgradeLevel > 0)
        {
            IItem mySpikedMetalArmor = new SpikedMetalArmor();
            IItem mySwordRare = new SwordRare();
            AllItems.Add(mySpikedMetalArmor);
            AllItems.Add(mySwordRare);
        }

        if (DataManager.Instance.PlayerData.BlacksmithUpgradeLevel > 1)
        {
            IItem mySwiftArmor = new SwiftArmor();
            AllItems.Add(mySwiftArmor);

            IItem myAxe = new Axe();
            AllItems.Add(myAxe);
        }

        if (DataManager.Instance.PlayerData.BlacksmithUpgradeLevel > 2)
        {
            IItem myEnduranceArmor = new EnduranceArmor();
            AllItems.Add(myEnduranceArmor);

            IItem myHookedKnife = new HookedKnife();
            AllItems.Add(myHookedKnife);
        }
    }

    /// <summary>
    /// Down, hold and up are checked in that order, so all three can run in the same frame.
    /// </summary>
    void ClickAndDragItem()
    {
        //player inventory
        if (Input.GetMouseButtonDown(0)) //when you put the mouse down.
        {
            HandleMouseButtonDown();
        }
        if (Input.GetMouseButton(0))
        {
            HandleMouseButtonHold();
        }
        if (Input.GetMouseButtonUp(0)) //when you let go.
        {
            HandleMouseButtonUp();
        }

    }

    private void HandleMouseButtonUp()
    {
        if (PlayerInventory.SelectedItem != null)
        {
            if (ScrapBucket.IsMouseOver)
            {
                Debug.Log("Remove item");
                DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Compost");
                // The slot was already emptied on pick-up, so only the saved data is removed here.
                // Scrapping yields 5 Iron.
                DataManager.Instance.RemoveItemFromPlayerInventory(PlayerInventory.SelectedItem);
                DataManager.Instance.PlayerData.Iron += 5;
                GUIController.Instance.RefreshToolbarGUI();
                DataManager.Instance.Save();
            }
            else
            if (PlayerInventory.MouseIsWithinThisInventory && PlayerInventory.HoveredSlot != null) // only act if we aren't releasing the item outside of a valid inventory.
            {
                if (PlayerInventory.HoveredSlot.Item == null) //don't swap being held item with nothing in the hovered slot.
                {
                    PlayerInventory.HoveredSlot.AddItemToSlot(PlayerInventory.SelectedItem); //else place in open slot.
                }
                else
                if (PlayerInventory.HoveredSlot.Item != null) //swap the item being held with the one in the slot
                {
                    // The selected slot was emptied on pick-up. It gets the hovered item before
                    // that slot is overwritten, and swapping these two lines would lose an item.
                    PlayerInventory.SelectedSlot.AddItemToSlot(PlayerInventory.HoveredSlot.Item); //put the hovered slot item in the selected slot.
                    PlayerInventory.HoveredSlot.AddItemToSlot(PlayerInventory.SelectedItem); //then put the item being held in the hovered slot.
                }
            }
            else //we are not being released over any inventory
            {
                // A release outside any inventory returns the item to its origin slot.
                PlayerInventory.SelectedSlot.AddItemToSlot(PlayerInventory.SelectedItem); //put the item back where it started
            }
            
        }
        // The selection is cleared on every release, even when nothing was held.
        PlayerInventory.SelectedItem = null;
        PlayerInventory.SelectedSlotGhost.enabled = false;
        DataManager.Instance.Save(); //always save on mouse up to save any drag drop effect.
    }

    void HandleMouseButtonHold() 
    {
        //block and move the item you have selected.
        if (PlayerInventory.SelectedItem != null)
        {
            UpdateGhostPosition(PlayerInventory);
            return;
        }
    } 

    void UpdateGhostPosition(Inventory inventory)
    {
        if (inventory.SelectedItem != null)
        {
            Vector2 position = Input.mousePosition;
            inventory.SelectedSlotGhost.transform.position = position;
        }
    }

    void HandleMouseButtonDown()
    {
        //grab the item the player clicked on to drag it.

        if (PlayerInventory.SelectedItem != null)
        {
            HandleItemSelection(PlayerInventory);
            return;
        }
      
    }

    void HandleItemSelection(Inventory inventory)
    {
        if (inventory.SelectedItem != null)
        {
            inventory.SelectedItem.ClearTooltip();
            // Between pick-up and release, the held item exists only in SelectedItem.
            inventory.SelectedSlot.RemoveItemFromSlot();
            inventory.SelectedSlotGhost.sprite = inventory.SelectedItem.GetItemIcon();
            inventory.SelectedSlotGhost.enabled = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Drag handling runs before the purchase check on the same click.
        ClickAndDragItem();
        if (Input.GetMouseButtonDown(0))
        {
            if (BlacksmithInventory.HoveredSlot != null && BlacksmithInventory.HoveredSlot.Item != null)
            {
                var IronCost = BlacksmithInventory.HoveredSlot.Item.GetItemCost();
                // At ritual level 8 or more, the price is 1.5 times higher, truncated, e.g. 15
                // becomes 22. This must match the label built in SetGoldCostTextOnAllItems.
                if (DataManager.Instance.PlayerData.RitualLevel >= 8)
                        IronCost = (int)(IronCost * 1.5f);
                if (DataManager.Instance.PlayerData.Iron >= IronCost)
                {
                    MasterAudio.PlaySoundAndForget("Coin");
                    DataManager.Instance.PlayerData.Iron = DataManager.Instance.PlayerData.Iron - IronCost; //扣除
                    // The item is read from the hovered slot for the inventory, the tooltip, the
                    // label and the removal, so the slot is cleared last.
                    DataManager.Instance.AddItemToPlayerInventory(BlacksmithInventory.HoveredSlot.Item);
                    BlacksmithInventory.HoveredSlot.Item.ClearTooltip();
                    Destroy(GoldTextLabels[BlacksmithInventory.AllInventorySlots.IndexOf(BlacksmithInventory.HoveredSlot.gameObject)]);
                    DataManager.Instance.RemoveItemFromBlackSmithInventory(BlacksmithInventory.HoveredSlot.Item);
                    BlacksmithInventory.HoveredSlot.RemoveItemFromSlot();
                    GUIController.Instance.RefreshToolbarGUI();
                    // Not saved here. HandleMouseButtonUp saves when this click is released.
                    LoadPlayerInventory();
                }
                else
                if (DataManager.Instance.PlayerData.Iron < IronCost)
                {
                    GUIController.Instance.FlashText(GUIController.Instance.IronText);
                    MasterAudio.PlaySoundAndForget("ErrorNoise");
                }
            }
        }
    }

    /// <summary>
    /// Regenerates the whole stock, either free or for 10 Iron.
    /// </summary>
    public void RefreshShop(bool Freerefresh)
    {
        if (Freerefresh == true) // do the refresh for free.
        {
            CreateBSItemsForToday();
            DataManager.Instance.Save();
        }
        else
        if (DataManager.Instance.PlayerData.Iron >= 10)
        {
            DataManager.Instance.PlayerData.Iron = DataManager.Instance.PlayerData.Iron - 10;
            GUIController.Instance.RefreshToolbarGUI();
            CreateBSItemsForToday();
            DataManager.Instance.Save();
            // Stopping first keeps repeated clicks from stacking the sound.
            MasterAudio.StopAllOfSound("RemoveMetaProg");
            MasterAudio.PlaySoundAndForget("RemoveMetaProg");
        }
        else
        {
            MasterAudio.PlaySoundAndForget("ErrorNoise");
            GUIController.Instance.FlashText(GUIController.Instance.IronText);
        }
    }

    void LoadPlayerInventory()
    {
        PlayerInventory.RemoveAllInventoryItems(); //reset players inventory
        //reload items
        foreach (IItem item in DataManager.Instance.PlayerData.PlayerInventoryItems)
        {
           // Only equippable items are shown here; other items stay in the saved data.
           if (item is IWeapon || item is IArmor) //make sure we can equip the items!
            {
                PlayerInventory.AddItemToInventory(item);
            }
        }
    }

    void LoadBlacksmithInventory()
    {
        // Empties the slots before refilling them from the saved stock.
        foreach (GameObject slot in BlacksmithInventory.AllInventorySlots) //empty the inventory
        {
            slot.GetComponent<InventorySlot>().RemoveItemFromSlot();
        }

        foreach (IItem item in DataManager.Instance.PlayerData.BlackSmithItems)
        {
            var ThisSlot = BlacksmithInventory.AddItemToInventory(item);

            // Spear and Axe images are 64x32, all others 64x64. This must match
            // CreateBSItemsForToday.
            if (item is Spear || item is Axe) //resize larger weapons.
            {
                ThisSlot.GetComponent<InventorySlot>().ItemImageObject.rectTransform.sizeDelta = new Vector2(64, 32);
            }
            else //resize normal weapons.
            {
                ThisSlot.GetComponent<InventorySlot>().ItemImageObject.rectTransform.sizeDelta = new Vector2(64, 64);
            }
        }
        
        SetGoldCostTextOnAllItems(); // reapply the text (distroyed by loading the data)
    }

    public void UpgradeShop()
    {
        // The cost is read before the level increases. The tooltip below reads it again to get the
        // next level's cost.
        int myUpgradeCost = DataManager.Instance.GetNextBlacksmithShopUpgradeCost();
        if (DataManager.Instance.PlayerData.Iron < myUpgradeCost || DataManager.Instance.PlayerData.BlacksmithUpgradeLevel >= MaxPlayerPurchasedUpgrades)
        {
            MasterAudio.PlaySoundAndForget("ErrorNoise");
            if (DataManager.Instance.PlayerData.Iron < myUpgradeCost)
                GUIController.Instance.FlashText(GUIController.Instance.IronText);
            return;
        }
        MasterAudio.StopAllOfSound("AllocateMetaProg");
        MasterAudio.PlaySoundAndForget("AllocateMetaProg");
        DataManager.Instance.PlayerData.Iron = DataManager.Instance.PlayerData.Iron - myUpgradeCost;
        // Raised before RefreshShop(true), so the regenerated pool already includes the newly
        // unlocked items.
        DataManager.Instance.PlayerData.BlacksmithUpgradeLevel++;
        DataManager.Instance.Save();
        RefreshShop(true); // update new available items from upgrade.
        GUIController.Instance.RefreshToolbarGUI();
        //need to update tooltip since we have new upgrades available!
        if (DataManager.Instance.PlayerData.BlacksmithUpgradeLevel >= MaxPlayerPurchasedUpgrades) //max possible updates reached.
        {
            UpgradeButton.SetActive(false); //cant buy any more upgrades.

            var tooltip = GameObject.Find("TextToolTip").GetComponent<TextToolTip>();
            tooltip.background.gameObject.SetActive(false);//hide the tooltip background
            return;

        }
       
        // After the increment, this shows the cost of the following upgrade, in the same format as
        // BlacksmithUpgradeTooltip.
        GameObject.Find("TextToolTip").GetComponent<TextToolTip>().tooltipText.text =
        LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Blacksmith_Tooltip_Upgrade_P1").Value
                + " "+ DataManager.Instance.GetNextBlacksmithShopUpgradeCost().ToString() + " " +
        LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Blacksmith_Tooltip_Upgrade_P2").Value;
            
    }

    void CreateBSItemsForToday()
    {
        //generate todays stock
        DataManager.Instance.PlayerData.BlackSmithItems.Clear();
        LoadBlacksmithItems();//load items base on today's stock.

        for (int i = 0; i < BlacksmithInventory.AllInventorySlots.Count; i++)
        {
            // The upper bound is exclusive. Picks are independent, so the same item can fill
            // several slots and the stock size equals the slot count.
            int RandomIndexValue = Random.Range(0, AllItems.Count);
            BlacksmithInventory.AllInventorySlots[i].GetComponent<InventorySlot>().AddItemToSlot(AllItems[RandomIndexValue]); //place in slot
            // The same item object is stored in both the slot and the saved list.
            DataManager.Instance.PlayerData.BlackSmithItems.Add(AllItems[RandomIndexValue]); //save to data
            if (AllItems[RandomIndexValue] is Spear || AllItems[RandomIndexValue] is Axe) //resize larger weapons.
            {
                BlacksmithInventory.AllInventorySlots[i].GetComponent<InventorySlot>().ItemImageObject.rectTransform.sizeDelta = new Vector2(64, 32);
            }

            else //resize normal weapons
            {
                BlacksmithInventory.AllInventorySlots[i].GetComponent<InventorySlot>().ItemImageObject.rectTransform.sizeDelta = new Vector2(64, 64);
            }
        }
        SetGoldCostTextOnAllItems();
    }

    public void SetGoldCostTextOnAllItems()
    {
        //clear out any existing gold text labels
        for (int i = 0; i < GoldTextLabels.Count; i++)
        {
            Destroy(GoldTextLabels[i]);
        }
        GoldTextLabels.Clear();
       //now create new labels with the current cost of the loaded items.
        foreach (GameObject slot in BlacksmithInventory.AllInventorySlots) 
        {
            if (slot.GetComponent<InventorySlot>().Item!=null)
            {
                GameObject goldlabel = Instantiate(GoldTextPrefab, slot.transform);
                // The label must show the same 1.5x truncated price that Update charges.
                if (DataManager.Instance.PlayerData.RitualLevel >= 8)
                    goldlabel.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = ((int)(slot.GetComponent<InventorySlot>().Item.GetItemCost()*1.5f)).ToString()+" Iron";
                else
                    goldlabel.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = slot.GetComponent<InventorySlot>().Item.GetItemCost().ToString()+" Iron";
                GoldTextLabels.Add(goldlabel);
                goldlabel.GetComponent<GoldText>().AdjustTooltipSize();
            }
        }
    }
}
