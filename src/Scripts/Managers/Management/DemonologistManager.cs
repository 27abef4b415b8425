/*
 * Runs the demonologist trading screen, where saved demon parts are moved from a parts inventory
 * into four attribute inventories and traded in batches for health, damage, max zombies or gold.
 * Update reads the mouse each frame. A left press lifts the hovered inventory's selected item into
 * a ghost image, holding moves the ghost, and release swaps or drops it and closes the gap it
 * left. A right release sends an item back to the parts inventory. selectedInventory carries the
 * drag from press to release, and activeTweens holds slot animations whose data changes land only
 * on completion, so they are finished instantly before new moves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using DG.Tweening;
using MEC;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DemonologistManager : MonoBehaviour
{
    [SerializeField] public GameObject    Shelf;
    [SerializeField] public GameObject    Demonologist;
    [SerializeField] public GameObject    Board;
    /// <summary>
    /// Set true by MouseOverZoom and false by MouseOutZoom.
    /// </summary>
    [SerializeField] public bool          MouseOver = false;
    [SerializeField] public GameObject    TradeWindow;
    /// <summary>
    /// Built in Start in a fixed order. GetInventoryUnderMouse returns the first entry with a
    /// hovered slot, so this order breaks ties.
    /// </summary>
    private                 List<Inventory> allInventories;
    /// <summary>
    /// Non-null only from a left press that lifted an item until ClearSelection runs at release.
    /// </summary>
    private                 Inventory       selectedInventory;

    /// <summary>
    /// Each of the four attribute inventories feeds one trade: Health, Damage, Zombies and Sell
    /// (gold). PartsInventory holds the demon parts loaded from the save and is skipped by slot
    /// disabling and gap shifting.
    /// </summary>
    [SerializeField] public Inventory HealthInventory;
    [SerializeField] public Inventory DamageInventory;
    [SerializeField] public Inventory MaxZombInventory;
    [SerializeField] public Inventory PartsInventory;
    [SerializeField] public Inventory GoldInventory;

    public static DemonologistManager Instance { get; private set; }
    private void Awake()
    {
        // The first instance becomes the shared Instance, and any later one destroys its
        // GameObject.
        if(Instance == null)
        {
            Instance = this;
        }
        else if(Instance != this)
        {
            Destroy(gameObject);
        }
        
        // These are off-screen start positions: the shelf to the left, the board to the right, the
        // demonologist below and the trade window 400 units down. _MoveBGObjectIn and
        // DisplayTradeWindow later tween them to the origin.
        Shelf.transform.position = new Vector3(-10, 0, 0);
        Board.transform.position = new Vector3(10, 0, 0);
        TradeWindow.GetComponent<RectTransform>().localPosition = new Vector2(0, -400);
        Demonologist.transform.position = new Vector3(0, -10, 0);
    }

    // Start is called before the first frame update
    void Start()
    {
        // The slide-in runs as a MEC coroutine, and the rest of Start does not wait for it.
        Timing.RunCoroutine(_MoveBGObjectIn());
        // This list must exist before SetDisabledStateOnInventories and the first Update, since
        // both iterate it.
        allInventories = new List<Inventory> { HealthInventory, DamageInventory, MaxZombInventory, GoldInventory, PartsInventory };
        SetDisabledStateOnInventories();
        LoadPlayerDemonPartInventory();
    }

    // Update is called once per frame
    void Update()
    {
        HandleItemDragAndDrop();
    }

   void HandleItemDragAndDrop()
    {
        // Handle left mouse button down (start of drag)
        if(Input.GetMouseButtonDown(0))
        {
            HandleMouseButtonDown();
        }

        // Handle left mouse button held (dragging)
        if(Input.GetMouseButton(0) && IsItemSelected())
        {
            UpdateItemDragPosition();
        }

        // Handle left mouse button up (end of drag)
        if(Input.GetMouseButtonUp(0) && selectedInventory != null)
        {
            // Release is handled only while selectedInventory is set, which after a press happens
            // only when an item was actually lifted.
            HandleMouseButtonUp();
        }

        // Handle right mouse button up (quick move action)
        if(Input.GetMouseButtonUp(1))
        {
            HandleRightClickEvents();
        }
    }

    /// <summary>
    /// Pending shift or swap tweens are finished first, so the hovered slot's Item reflects their
    /// completed data moves.
    /// </summary>
    private void HandleRightClickEvents()
    {
        // Ensure that any running animations are completed before starting a new action
        CompleteAllAnimationsInstantly();
        
        // Get the inventory under the mouse cursor
        Inventory hoveredInventory = GetInventoryUnderMouse();
        if(hoveredInventory != null && hoveredInventory.HoveredSlot != null && hoveredInventory.HoveredSlot.Item != null)
        {
            HandleRightClickItemActions(hoveredInventory);
        }
    }
    
    /// <summary>
    /// A trade happens only when the item count in the attribute's inventory exactly matches a
    /// table key. For example, three items in HealthInventory find (Health, 3) and add 8 HP. Five
    /// Health items, or an empty inventory, find no key and only play the error sound, changing
    /// nothing.
    /// </summary>
    public void TradeItemsForAttribute(AttributeType attribute)
    {
        Debug.Log("Trying to trade!");
        int totalItems = GetTotalItemsForAttribute(attribute);
        var tradeOptions = DefineTradeOptions();

        if(tradeOptions.ContainsKey((attribute, totalItems)))
        {
            Debug.Log("Key found!");
            float attributeGain = tradeOptions[(attribute, totalItems)];  
            // The gain is applied before the items are removed. SetDisabledStateOnInventories then
            // reopens slot 0 of the emptied inventory.
            ApplyAttributeGain(attribute, attributeGain);
            RemoveTradedItems(totalItems, attribute);
            SetDisabledStateOnInventories();
            MasterAudio.PlaySoundAndForget("Coin");
            GUIController.Instance.RefreshToolbarGUI();
            // Saving last persists both the stat change and the removal of the traded parts from
            // PlayerInventoryItems.
            DataManager.Instance.Save();
        }
        else
        {
            MasterAudio.PlaySoundAndForget("ErrorNoise");
        }       
    }

    /// <summary>
    /// Sell maps to GoldInventory. Any other value returns 0, which is never a trade key, so the
    /// trade fails.
    /// </summary>
    private int GetTotalItemsForAttribute(AttributeType attribute)
    {
        switch(attribute)
        {
            case AttributeType.Health: return HealthInventory.GetTotalItemsInInventory();
            case AttributeType.Sell: return GoldInventory.GetTotalItemsInInventory();
            case AttributeType.Zombies: return MaxZombInventory.GetTotalItemsInInventory();
            case AttributeType.Damage: return DamageInventory.GetTotalItemsInInventory();
            default: return 0;
        } 
    }

    /// <summary>
    /// The table is rebuilt on each trade. Keys are (attribute, exact item count) and values are
    /// the gain: Damage gains 2.5 for two items, and Zombies trades only with exactly five items,
    /// for +1.
    /// </summary>
    private Dictionary<(AttributeType, int), float> DefineTradeOptions()
    {
        return new Dictionary<(AttributeType, int), float>
        {
            {(AttributeType.Health, 1), 2},
            {(AttributeType.Health, 2), 5},
            {(AttributeType.Health, 3), 8},
            {(AttributeType.Health, 4), 12},
            {(AttributeType.Damage, 1), 1},
            {(AttributeType.Damage, 2), 2.5f},
            {(AttributeType.Damage, 3), 5},
            {(AttributeType.Zombies, 5), 1},
            {(AttributeType.Sell, 1), 20},
            {(AttributeType.Sell, 2), 60},
            {(AttributeType.Sell, 3), 100},
        };
    }

    /// <summary>
    /// Health and Zombies gains are truncated to int, which loses nothing with the whole-number
    /// table values. Damage keeps the float, such as 2.5.
    /// </summary>
    private void ApplyAttributeGain(AttributeType attribute, float attributeGain)
    {
        switch(attribute)
        {
            case AttributeType.Health:
                DataManager.Instance.PlayerData.DemonologistTrade_HP += (int)attributeGain;
                break;
            case AttributeType.Damage:
                DataManager.Instance.PlayerData.DemonologistTrade_Dmg += attributeGain;
                break;
            case AttributeType.Zombies:
                DataManager.Instance.PlayerData.DemonologistTrade_MaxZombies += (int)attributeGain;
                break;
            // Gold is added to both the spendable total and the earned statistic before the popup,
            // so the popup's GUI refresh shows the new total.
            case AttributeType.Sell:
                DataManager.Instance.PlayerData.Gold += (int)attributeGain;
                DataManager.Instance.PlayerData.StatGoldEarned += (int)attributeGain;
                DisplayGoldPopup((int)attributeGain);
                break;
        }
    }

    /// <summary>
    /// Removes slot indices 0 to totalItems-1. These hold the traded items only because
    /// SetDisabledStateOnInventories and ShiftItemsDown keep attribute inventories packed from slot
    /// 0; for example, 3 items clear slots 0, 1 and 2.
    /// </summary>
    private void RemoveTradedItems(int totalItems, AttributeType attribute)
    {
        Inventory inventory = GetInventoryForAttribute(attribute);

        for(int i = 0; i < totalItems; ++i)
        {
            RemoveItemFromInventory(i, inventory);
        }
    }

    /// <summary>
    /// Uses the same mapping as GetTotalItemsForAttribute. Any other value gives null, which
    /// RemoveItemFromInventory logs and skips.
    /// </summary>
    private Inventory GetInventoryForAttribute(AttributeType attribute)
    {
        switch(attribute)
        {
            case AttributeType.Health: return HealthInventory;
            case AttributeType.Sell: return GoldInventory;
            case AttributeType.Zombies: return MaxZombInventory;
            case AttributeType.Damage: return DamageInventory;
            default: return null;
        }
    }

    

    public enum AttributeType
    {
        Health, Damage, Zombies, Sell
    }

    /// <summary>
    /// Spawns a floating "+amount" text at the toolbar gold label, with an integer jump-height
    /// offset from -30 up to but not including 50, then refreshes the gold display.
    /// </summary>
    public void DisplayGoldPopup(int amount)
    {
        GameObject popUp = Instantiate(GUIController.Instance.ToolBarTextPop, GameObject.Find("Canvas").transform);
        popUp.transform.position = GUIController.Instance.GoldText.transform.position;
        popUp.GetComponent<FloatingText>().jumpHeight += UnityEngine.Random.Range(-30, 50);
        popUp.GetComponent<FloatingText>().InitFloatText("+" + amount.ToString());
        GUIController.Instance.UpdateGoldGUI(DataManager.Instance.PlayerData.Gold);
        
    }

    

    /// <summary>
    /// The item is taken out of the saved PlayerInventoryItems list as well as the slot, so the
    /// following Save persists the trade. The index must lie within AllInventorySlots.
    /// </summary>
    private void RemoveItemFromInventory(int index, Inventory Thisone)
    {
        if(Thisone == null)
        {
            Debug.LogError("Somehow you are trying to remove from a null inventory!");
            return;
        }
         // Find the inventory slot at the given index
        InventorySlot slotToRemove = Thisone.AllInventorySlots[index].GetComponent<InventorySlot>();


        // Remove from PlayerInventoryItems in DataManager
        DataManager.Instance.PlayerData.PlayerInventoryItems.Remove(slotToRemove.Item);

        // Remove from UI inventory
        slotToRemove.RemoveItemFromSlot();
    }

    /// <summary>
    /// Right-click only moves items out of attribute inventories back into PartsInventory, and a
    /// right-click inside PartsInventory does nothing. The tooltip is cleared first because the
    /// item leaves the hovered slot.
    /// </summary>
    private void HandleRightClickItemActions(Inventory hoveredInventory)
    {
        if(hoveredInventory.HoveredSlot.Item == null) return;
        if(hoveredInventory != PartsInventory)
        {
            hoveredInventory.HoveredSlot.Item.ClearTooltip();
            MoveItemFromInventoryToInventory(hoveredInventory, PartsInventory);
        }

    }

    /// <summary>
    /// Moves the hovered item into the target's first empty slot, then pulls later items down to
    /// close the gap; a full target changes nothing. For example, with items in slots 0, 1 and 2
    /// and slot 1 right-clicked, slot 1 empties and slot 2's item tweens into slot 1.
    /// </summary>
    private void MoveItemFromInventoryToInventory(Inventory hoveredInventory, Inventory TargetInventory)
    {
        // Check if there's an empty slot in the PartsInventory
        if(TargetInventory.AllInventorySlots.Count(slot => slot.GetComponent<InventorySlot>().Item != null) < TargetInventory.AllInventorySlots.Count)
        {
            // Find the first empty slot in the PartsInventory
            var emptySlot = TargetInventory.AllInventorySlots.FirstOrDefault(slot => slot.GetComponent<InventorySlot>().Item == null);

            if(emptySlot != null)
            {
                // Add the clicked item to this empty slot
                emptySlot.GetComponent<InventorySlot>().AddItemToSlot(hoveredInventory.HoveredSlot.Item);

                // Remove the item from its original slot
                hoveredInventory.HoveredSlot.RemoveItemFromSlot();
                
                // The slot's GameObject keeps its place in the list after being emptied, so this
                // index is the gap's position.
                int index = hoveredInventory.AllInventorySlots.IndexOf(hoveredInventory.HoveredSlot.gameObject);

                // Ensure that any shifts are immediate
                ShiftItemsDown(hoveredInventory, index);
            }

        }
    }

    /// <summary>
    /// Walks forward from the emptied slot and starts one tween per following filled slot to move
    /// its item one place down. It stops at the first empty next slot after refreshing disabled
    /// states. Slot data changes only when each tween completes.
    /// </summary>
    private void ShiftItemsDown(Inventory inventory, int startingIndex)
    {
        // Ensure that any ongoing animations are finished instantly before starting a new one
        CompleteAllAnimationsInstantly();

        for(int i = startingIndex; i < inventory.AllInventorySlots.Count - 1; ++i)
        {
            var currentSlot = inventory.AllInventorySlots[i].GetComponent<InventorySlot>();
            var nextSlot = inventory.AllInventorySlots[i + 1].GetComponent<InventorySlot>();

            if(nextSlot.Item != null)
            {
                // Add the new tween to our list
                activeTweens.Add(AnimateItemShift(nextSlot, currentSlot));
            }
            else
            {
                SetDisabledStateOnInventories();
                break;  // No need to continue if the next slot is empty
            }
        }
    }

    /// <summary>
    /// Slides the next slot's icon onto the current slot, then snaps the icon back into its own
    /// slot and moves the item data across, so the item appears to have travelled. With no icon
    /// object it returns null, no tween runs and the data is not moved.
    /// </summary>
    private Tween AnimateItemShift(InventorySlot nextSlot, InventorySlot currentSlot)
    {
        if(nextSlot.ItemImageObject != null)
        {
            // First animate the movement
            return nextSlot.ItemImageObject.transform.DOMove(currentSlot.transform.position, 0.3f)  // 0.3 seconds for the animation
            .OnComplete(() => 
            {
                // After the animation completes, set its position to zero and update the slots
                nextSlot.ItemImageObject.transform.localPosition = Vector3.zero;
                currentSlot.AddItemToSlot(nextSlot.Item);
                nextSlot.RemoveItemFromSlot();
                SetDisabledStateOnInventories();
            });
        }
        return null;
    }

    /// <summary>
    /// A drop counts as a swap only when the hovered slot is filled and an item is being dragged.
    /// selectedInventory must be non-null.
    /// </summary>
    private bool ShouldSwapItems(Inventory hoveredInventory)
    {
        return hoveredInventory != null && 
               hoveredInventory.HoveredSlot != null && 
               hoveredInventory.HoveredSlot.Item != null && 
               selectedInventory.SelectedItem != null;
    }

    /// <summary>
    /// Item data is swapped at once. The hovered slot gets the dragged item, and the slot it was
    /// lifted from, which InitiateItemDrag emptied, gets the hovered item.
    /// </summary>
    private void SwapItems(Inventory hoveredInventory)
    {
        // First, store the items temporarily
        IItem temporaryItem = hoveredInventory.HoveredSlot.Item;

        // Remove the items from their respective slots
        hoveredInventory.HoveredSlot.RemoveItemFromSlot();
        hoveredInventory.HoveredSlot.AddItemToSlot(selectedInventory.SelectedItem);

        selectedInventory.SelectedSlot.RemoveItemFromSlot();
        selectedInventory.SelectedSlot.AddItemToSlot(temporaryItem);

        // Animate the swap
        AnimateItemSwap(hoveredInventory.HoveredSlot, selectedInventory.SelectedSlot);
    }


    /// <summary>
    /// Holds the tweens started by ShiftItemsDown and AnimateItemSwap; the list is emptied each
    /// time CompleteAllAnimationsInstantly runs.
    /// </summary>
    private List<DG.Tweening.Tween> activeTweens = new List<DG.Tweening.Tween>();

    private void CompleteAllAnimationsInstantly()
        {
            // Iterate over a copy of the list to avoid modifications during the loop
            foreach(var tween in new List<DG.Tweening.Tween>(activeTweens))
            {
                // Setting the tween to complete with 'true' will make it instantly finish the tween
                // Make sure the tween is still valid and playing before attempting to complete
                if(tween.IsActive() && tween.IsPlaying())
                {
                    // Complete(true) also fires the tween's OnComplete callback, so pending shifts
                    // apply their slot data changes before any new action reads the slots.
                    tween.Complete(true);
                }
            }

            // Clear the list after completing all animations
            activeTweens.Clear();
        }

    /// <summary>
    /// The data is already swapped, so each icon is first placed at the other slot's old position
    /// and then tweened back to its own over 0.3 s. The two items appear to trade places.
    /// </summary>
    private void AnimateItemSwap(InventorySlot slot1, InventorySlot slot2)
    {
        // Before starting a new animation, make sure we complete all existing ones
        CompleteAllAnimationsInstantly();

        // Capture the current positions of the item images
        Vector3 slot1OriginalPosition = slot1.ItemImageObject.transform.position;
        Vector3 slot2OriginalPosition = slot2.ItemImageObject.transform.position;

        // Animate the movement of the item images
        slot1.ItemImageObject.transform.position = slot2OriginalPosition;
        slot2.ItemImageObject.transform.position = slot1OriginalPosition;
        Tween slot1ToPosTween = slot1.ItemImageObject.transform.DOMove(slot1OriginalPosition, 0.3f)
            .OnComplete(() => 
            {
                slot1.ItemImageObject.transform.position = slot1OriginalPosition;
            });

        Tween slot2ToPosTween = slot2.ItemImageObject.transform.DOMove(slot2OriginalPosition, 0.3f)
            .OnComplete(() => 
            {
                slot2.ItemImageObject.transform.position = slot2OriginalPosition;
            });

        // Add the new tweens to our list
        activeTweens.Add(slot1ToPosTween);
        activeTweens.Add(slot2ToPosTween);
    }

  /// <summary>
  /// A swap takes priority over a regular drop, and a successful regular drop then closes the gap
  /// in the source inventory. wasSlotOriginallyDisabled is read before any slot changes.
  /// </summary>
  private bool TryDropOrSwapItem()
    {
        Inventory hoveredInventory = GetInventoryUnderMouse();
        bool wasSlotOriginallyDisabled = selectedInventory.SelectedSlot.IsDisabled;

        if(ShouldSwapItems(hoveredInventory))
        {
            SwapItems(hoveredInventory);
            return true;
        }
        else if(CanRegularDrop(hoveredInventory, wasSlotOriginallyDisabled))
        {
            ShiftItemsInOriginalInventory();
            return true;
        }

        return false;
    }

        /// <summary>
        /// PartsInventory is exempt, so gaps there stay. In other inventories, the items after the
        /// lifted (already emptied) slot are pulled down.
        /// </summary>
        private void ShiftItemsInOriginalInventory()
    {
        if(selectedInventory != null && selectedInventory != PartsInventory)
        {
            int originalIndex = selectedInventory.AllInventorySlots.IndexOf(selectedInventory.SelectedSlot.gameObject);
            ShiftItemsDown(selectedInventory, originalIndex);
        }
    }

    /// <summary>
    /// There are three cases. A rearrangement within PartsInventory puts the item into the hovered
    /// slot. No inventory, the same attribute inventory, or a disabled target slot rejects the
    /// drop. Otherwise an empty hovered slot in another inventory receives the item. Filled targets
    /// never reach here, because TryDropOrSwapItem swaps them first.
    /// </summary>
    private bool CanRegularDrop(Inventory hoveredInventory, bool wasSlotOriginallyDisabled)
    {
        if(selectedInventory == hoveredInventory && selectedInventory == PartsInventory)
        {
            hoveredInventory.HoveredSlot.AddItemToSlot(selectedInventory.SelectedItem);
            // Clearing SelectedItem keeps the item from being held in both the slot and the
            // selection.
            selectedInventory.SelectedItem = null;
            return true;
        }
        else if(hoveredInventory == null || hoveredInventory == selectedInventory || hoveredInventory.HoveredSlot.IsDisabled)
        {
            Debug.Log("Stop the drop!");
            return false;
        }

        if(hoveredInventory.HoveredSlot != null && hoveredInventory.HoveredSlot.Item == null)
        {
            hoveredInventory.HoveredSlot.AddItemToSlot(selectedInventory.SelectedItem);
            selectedInventory.SelectedItem = null;
            return true;
        }

        return false;
    }

    /// <summary>
    /// ClearSelection runs last because the drop attempt and the failure restore both read
    /// selectedInventory.
    /// </summary>
    void HandleMouseButtonUp()
    {
        bool successfulDrop = TryDropOrSwapItem();
        HandleDropResult(successfulDrop);
        ClearSelection();
    }

    private void HandleDropResult(bool successfulDrop)
    {
        // A failed drop puts the item back into the slot it was lifted from.
        if(!successfulDrop && IsItemSelected())
        {
            selectedInventory.SelectedSlot.AddItemToSlot(selectedInventory.SelectedItem);
        }
        else if(successfulDrop)
        {
            PostDropActions();
        }
    }

    /// <summary>
    /// Refreshes slot enabling after the move, then shows the tooltip of whatever item is now under
    /// the cursor, since the drag cleared it.
    /// </summary>
    private void PostDropActions()
    {
        SetDisabledStateOnInventories();
        Inventory hoveredInventory = GetInventoryUnderMouse();
        if(hoveredInventory != null && hoveredInventory.HoveredSlot != null && hoveredInventory.HoveredSlot.Item != null)
        {
            hoveredInventory.HoveredSlot.Item.DisplayTooltip();
        }
    }

    #region Helper Methods
    // Helper method to check if an item is currently selected
    private bool IsItemSelected()
    {
        return selectedInventory != null && selectedInventory.SelectedItem != null;
    }

    // Helper method to determine if the mouse is over any inventory and get that inventory
    private Inventory GetInventoryUnderMouse()
    {
        foreach(Inventory inv in allInventories)
        {
            if(inv.HoveredSlot != null)
            {
                return inv;
            }
        }
        return null;
    }

    // Modifies the drag icon to be shown at mouse position
    private void InitiateItemDrag()
    {
        // During a drag the item lives only in SelectedItem: its slot is emptied, and the ghost
        // image shows its icon.
        selectedInventory.SelectedSlot.RemoveItemFromSlot();
        selectedInventory.SelectedSlotGhost.enabled = true;
        selectedInventory.SelectedSlotGhost.sprite = selectedInventory.SelectedItem.GetItemIcon();
        selectedInventory.SelectedItem.ClearTooltip();
    }

    private void UpdateItemDragPosition()
    {
        Vector2 currentMousePosition = Input.mousePosition;
        // The ghost follows the cursor in screen pixel coordinates.
        selectedInventory.SelectedSlotGhost.transform.position = currentMousePosition;
    }

    // Called at the start of a drag. Sets possible selections based on what the mouse is over
    private void HandleMouseButtonDown()
    {
        // A press outside every inventory starts nothing.
        if(GetInventoryUnderMouse() == null)
        {
            return;
        }
        selectedInventory = GetInventoryUnderMouse();
        // If the hovered inventory has no SelectedItem, the selection is cleared, so neither drag
        // nor release handling follows.
        if(selectedInventory.SelectedItem != null)
        {
            InitiateItemDrag();
        }
        else
        {
            ClearSelection();
        }
    }

    // Clears the selection so the there's no lingering items
    private void ClearSelection()
    {
        // Requires selectedInventory to be non-null, which both callers ensure.
        selectedInventory.SelectedSlotGhost.enabled = false;
        selectedInventory.SelectedSlotGhost.sprite = null;
        selectedInventory.SelectedItem = null;
        selectedInventory = null;
    }

    // Loads the players demon parts into the mancave
    private void LoadPlayerDemonPartInventory()
    {
        // Clearing first stops repeated loads from duplicating parts. Only Part items at the five
        // demon locations are shown; every other saved item stays in the list untouched.
        PartsInventory.RemoveAllInventoryItems();
        foreach(IItem item in DataManager.Instance.PlayerData.PlayerInventoryItems)
        {
            if(item is Part)
            {
                Part part = (Part)item;
                if(part.Location == PartLocation.DemonEye || part.Location == PartLocation.DemonFlesh || part.Location == PartLocation.DemonHand || part.Location == PartLocation.DemonStomach || part.Location == PartLocation.DemonTooth)
                {
                    PartsInventory.AddItemToInventory(item);
                }
            }
        }
        
    }
    #endregion

    /// <summary>
    /// The shelf slides in first. After 0.2 s the board and the demonologist follow, each moving
    /// from its Awake offset to the origin with an overshooting ease.
    /// </summary>
    IEnumerator<float> _MoveBGObjectIn()
    {
        MasterAudio.PlaySoundAndForget("Swish");
        Shelf.transform.DOMove(new Vector3(0, 0, 0), 0.5f).SetEase(Ease.OutBack);
        yield return Timing.WaitForSeconds(.2f);
        MasterAudio.PlaySoundAndForget("Swish");
        Board.transform.DOMove(new Vector3(0, 0, 0), 0.5f).SetEase(Ease.OutBack);
        Demonologist.transform.DOMove(new Vector3(0, 0, 0), 0.5f).SetEase(Ease.OutBack);
    }

    public void DisplayTradeWindow()
    {
        // Finishing any running tween first means a repeat click starts from the final position
        // instead of stacking moves.
        TradeWindow.transform.DOComplete();
        TradeWindow.transform.DOLocalMove(new Vector3(0,0,0), 0.25f).SetEase(Ease.InBack);
        MasterAudio.PlaySoundAndForget("Swish");
        MasterAudio.PlaySoundAndForget("Demonologist_Welcome");
    }

    
    public void MouseOverZoom()
    {
        MouseOver = true;
        // DOComplete ends the opposite scale tween before this one starts, so quick hover changes
        // never leave a stale scale.
        Demonologist.transform.DOComplete();
        Demonologist.transform.DOScale(1.05f, 0.1f).SetEase(Ease.InBack);
    }

    public void MouseOutZoom()
    {   
        MouseOver = false;
        Demonologist.transform.DOComplete();
        Demonologist.transform.DOScale(1f, 0.1f).SetEase(Ease.InBack);
    }

    /// <summary>
    /// In each attribute inventory only the last filled slot and the one after it stay enabled. The
    /// player can take back the newest item or add the next one, and items stay packed from slot 0.
    /// For example, with five slots and items in 0 and 1, slots 1 and 2 are enabled; an empty
    /// inventory enables only slot 0.
    /// </summary>
    private void SetDisabledStateOnInventories()
    {
        foreach (Inventory inventory in allInventories)
        {
            if(inventory == PartsInventory)
            {
                continue;
            }
            // Find the index of the last inventory slot that has an item
            int lastNonEmptyIndex = -1;
            // Scans backward for the highest filled index, leaving -1 when the inventory is empty.
            for (int i = inventory.AllInventorySlots.Count - 1; i >= 0; --i)
            {
                if (inventory.AllInventorySlots[i].GetComponent<InventorySlot>().Item != null)
                {
                    lastNonEmptyIndex = i;
                    break;
                }
            }

            // Loop through each slot in the inventory
            for (int i = 0; i < inventory.AllInventorySlots.Count; ++i)
            {
                InventorySlot slot = inventory.AllInventorySlots[i].GetComponent<InventorySlot>();

                // If there are no items in the inventory, enable the slot 1 slot
                if (lastNonEmptyIndex == -1 && i == 0)
                {
                    slot.DisableThisSlot(false, true);
                }
                // If it's the last filled slot or the slot right next to it, enable it
                else if (i == lastNonEmptyIndex || i == lastNonEmptyIndex + 1)
                {
                    slot.DisableThisSlot(false, true);
                }
                else
                {
                    // Disable all other slots
                    slot.DisableThisSlot(true, true);
                }
            }
        }
    }
}
