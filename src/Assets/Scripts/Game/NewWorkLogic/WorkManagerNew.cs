/*
 * Runs the work-assignment screen. Workers built from the player's animated monsters start in
 * ZombieWorkerInventory. The player moves them into the mine, farm, recruit, worship and
 * construction inventories by left-drag, by right-click, or by dropping them on a WorkOption
 * button. Each Update polls the mouse: a press takes the hovered inventory's SelectedItem and
 * empties its slot, a drag moves a ghost image, and a release tries a swap, then a quick drop,
 * then a plain drop, putting the item back if all fail. Work inventories stay packed from slot 0,
 * and only the last filled slot and the one after it accept drops. Each change recomputes the five
 * reward totals from worker stats, per-slot multipliers, relics and meta progression, and shows
 * them on GUIController texts.
 */
using UnityEngine;
using System.Linq;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;

public class WorkManagerNew : MonoBehaviour
{
    /// <summary>
    /// Scene-wide singleton set in Awake; a second instance destroys its own GameObject.
    /// </summary>
    public static WorkManagerNew Instance { get; private set; }

    /// <summary>
    /// Spawned in Awake only when no GUIController exists yet, because every reward update writes
    /// to GUIController.Instance texts.
    /// </summary>
    public GameObject GUIControllerPrefab;

    /// <summary>
    /// Buttons that act as quick-drop targets and hold the Selected flag that right-click uses to
    /// choose a destination inventory.
    /// </summary>
    public WorkOption Mining;
    public WorkOption Farming;
    public WorkOption Recruiting;
    public WorkOption Worshiping;
    public WorkOption Constructing;

    /// <summary>
    /// Work inventories, one per WorkOption; they are matched to their option by reference
    /// comparisons throughout this class.
    /// </summary>
    public Inventory WorshipInventory;
    public Inventory ConstructionInventory;
    /// <summary>
    /// Holds every unassigned worker; it is excluded from slot disabling, from reward sums and from
    /// gap closing after a drag.
    /// </summary>
    public Inventory ZombieWorkerInventory;
    public Inventory MineInventory;
    public Inventory FarmInventory;
    public Inventory RecruitInventory;

    /// <summary>
    /// Fixed search order for hover lookups, with the worker inventory first, so it wins if two
    /// inventories report a hovered slot. Built in Start.
    /// </summary>
    private List<Inventory> allInventories;
    /// <summary>
    /// Inventory the current left-drag started from; it is null when no drag is in progress.
    /// </summary>
    private Inventory selectedInventory;

    public GameObject MultiplierPrefab;

    /// <summary>
    /// Index-aligned with the slots of the matching inventory: entry i scales the worker in slot i.
    /// A list is appended to when rolled or loaded, and is never cleared here.
    /// </summary>
    public List<int> MineMultipliers = new List<int>();
    public List<int> FarmMultipliers = new List<int>();
    public List<int> RecruitMultipliers = new List<int>();
    public List<int> WorshipMultipliers = new List<int>();
    public List<int> ConstructionMultipliers = new List<int>();

    /// <summary>
    /// Latest totals from GetCurrentWorkerRewardAmounts, refreshed after every placement change.
    /// </summary>
    public int IronRewards;
    public int FoodReward;
    public int VillagerReward;
    public int BarricadeRewards;
    public int EnergyRewards;

    /// <summary>
    /// Supplies the per-slot multiplier rolls in SetMultipliersForeachInventorySlot.
    /// </summary>
    private WeightedRandomGenerator Generator = new WeightedRandomGenerator();
    /// <summary>
    /// Tweens that are still moving item images; CompleteAllAnimationsInstantly finishes them
    /// before any code reads or rewrites slot contents.
    /// </summary>
    private List<Tween> activeTweens = new List<Tween>();
    [SerializeField] private List<int> WeightsForInventory = new List<int>();


    private void Awake()
    {
        // Destroy only takes effect at the end of the frame, so a duplicate still runs the
        // GUIController check below.
        if (Instance == null) Instance = this;
        else if (Instance != this) Destroy(gameObject);
        if (GUIController.Instance == null) Instantiate(GUIControllerPrefab);
    }

    private void Start()
    {
        // The order here fixes which inventory GetInventoryUnderMouse returns first and the order
        // SetDisabledStateOnInventories walks.
        allInventories = new List<Inventory> { ZombieWorkerInventory, MineInventory, FarmInventory, RecruitInventory, WorshipInventory, ConstructionInventory };
        // Each animated monster becomes one Worker item, added in PlayerData order.
        foreach (var Monster in DataManager.Instance.PlayerData.AllAnimatedMosters)
        {
            ZombieWorkerInventory.AddItemToInventory(new Worker(Monster));
        }
        // Multipliers must exist before rewards are computed, because CalculateReward indexes the
        // multiplier list by slot position.
        SetAllInventorys();
        GetCurrentWorkerRewardAmounts();
        SetDisabledStateOnInventories();
    }

    /// <summary>
    /// Rolls new Mine, Farm, Recruit and Worship multipliers while PlayerData's refresh flag is
    /// unset, and otherwise rebuilds them from the saved lists. Construction is not rolled here;
    /// its reward ignores multipliers.
    /// </summary>
    public void SetAllInventorys()
    {
        if (!DataManager.Instance.PlayerData.WorkMultiHasRefreshedForDay)
        {
            SetMultipliersForeachInventorySlot(MineInventory, MineMultipliers);
            SetMultipliersForeachInventorySlot(FarmInventory, FarmMultipliers);
            SetMultipliersForeachInventorySlot(RecruitInventory, RecruitMultipliers);
            SetMultipliersForeachInventorySlot(WorshipInventory, WorshipMultipliers);
        }
        else
        {
            LoadMultipliersForeachInventorySlot();
        }
    }

    /// <summary>
    /// Copies each saved list into the matching field and spawns an "Nx" label on slot i. It needs
    /// at least as many slots as saved entries, or AllInventorySlots[i] throws.
    /// </summary>
    public void LoadMultipliersForeachInventorySlot()
    {
        for (int i = 0; i < DataManager.Instance.PlayerData.MineMultipliers.Count; i++)
        {
            MineMultipliers.Add(DataManager.Instance.PlayerData.MineMultipliers[i]);
            var multi = Instantiate(MultiplierPrefab, MineInventory.AllInventorySlots[i].transform).GetComponent<TextMeshProUGUI>();
            multi.text = DataManager.Instance.PlayerData.MineMultipliers[i].ToString() + "x";
        }
        for (int i = 0; i < DataManager.Instance.PlayerData.FarmMultipliers.Count; i++)
        {
            FarmMultipliers.Add(DataManager.Instance.PlayerData.FarmMultipliers[i]);
            var multi = Instantiate(MultiplierPrefab, FarmInventory.AllInventorySlots[i].transform).GetComponent<TextMeshProUGUI>();
            multi.text = DataManager.Instance.PlayerData.FarmMultipliers[i].ToString() + "x";
        }
        for (int i = 0; i < DataManager.Instance.PlayerData.RecruitMultipliers.Count; i++)
        {
            RecruitMultipliers.Add(DataManager.Instance.PlayerData.RecruitMultipliers[i]);
            var multi = Instantiate(MultiplierPrefab, RecruitInventory.AllInventorySlots[i].transform).GetComponent<TextMeshProUGUI>();
            multi.text = DataManager.Instance.PlayerData.RecruitMultipliers[i].ToString() + "x";
        }
        for (int i = 0; i < DataManager.Instance.PlayerData.WorshipMultipliers.Count; i++)
        {
            WorshipMultipliers.Add(DataManager.Instance.PlayerData.WorshipMultipliers[i]);
            var multi = Instantiate(MultiplierPrefab, WorshipInventory.AllInventorySlots[i].transform).GetComponent<TextMeshProUGUI>();
            multi.text = DataManager.Instance.PlayerData.WorshipMultipliers[i].ToString() + "x";
        }
    }
    /// <summary>
    /// Fills WeightsForInventory with descending weights, one per slot: four slots give 4, 3, 2, 1,
    /// so earlier slots get larger weights.
    /// </summary>
    private void SetWeightsForInventory(Inventory ThisInventory, int Index)
    {
        WeightsForInventory.Clear();
        for (int i = 0; i < ThisInventory.AllInventorySlots.Count; i++)
        {
            WeightsForInventory.Add(ThisInventory.AllInventorySlots.Count - i);
        }
    }

    private void Update()
    {
        HandleItemDragAndDrop();
    }

    /// <summary>
    /// Left press starts a drag, holding the button moves the ghost while an item is held, and
    /// release drops. A right-button release triggers the right-click move instead.
    /// </summary>
    private void HandleItemDragAndDrop()
    {
        if (Input.GetMouseButtonDown(0)) HandleMouseButtonDown();
        if (Input.GetMouseButton(0) && IsItemSelected()) UpdateItemDragPosition();
        if (Input.GetMouseButtonUp(0) && selectedInventory != null) HandleMouseButtonUp();
        if (Input.GetMouseButtonUp(1)) HandleRightClickEvents();
    }

    /// <summary>
    /// If nothing is hovered, the press is ignored and no selection starts. If a slot is hovered
    /// but the inventory has no SelectedItem, the selection is cleared at once.
    /// </summary>
    private void HandleMouseButtonDown()
    {
        if (GetInventoryUnderMouse() == null) return;
        selectedInventory = GetInventoryUnderMouse();
        if (selectedInventory.SelectedItem != null)
        {
            InitiateItemDrag();
        }
        else
        {
            ClearSelection();
        }
    }

    /// <summary>
    /// Clears Selected on every option except the one passed and hides its Image at once, since
    /// DOFade with a duration of 0 is instant. Passing null deselects all five.
    /// </summary>
    public void DeselectOtherWork(WorkOption SelectedOption)
    {
        Debug.Log("deselecting!");
        if (SelectedOption != Mining)
        {
            Mining.Selected = false;
            Mining.GetComponent<Image>().DOFade(0, 0);
        }
        if (SelectedOption != Farming)
        {
            Farming.Selected = false;
            Farming.GetComponent<Image>().DOFade(0, 0);
        }
        if (SelectedOption != Recruiting)
        {
            Recruiting.Selected = false;
            Recruiting.GetComponent<Image>().DOFade(0, 0);
        }
        if (SelectedOption != Constructing)
        {
            Constructing.Selected = false;
            Constructing.GetComponent<Image>().DOFade(0, 0);
        }
        if (SelectedOption != Worshiping)
        {
            Worshiping.Selected = false;
            Worshiping.GetComponent<Image>().DOFade(0, 0);
        }

    }

    /// <summary>
    /// The slot is emptied at the start of the drag, but SelectedItem keeps the reference; a failed
    /// drop uses it to put the item back.
    /// </summary>
    private void InitiateItemDrag()
    {
        selectedInventory.SelectedSlot.RemoveItemFromSlot();
        selectedInventory.SelectedSlotGhost.enabled = true;
        selectedInventory.SelectedSlotGhost.sprite = selectedInventory.SelectedItem.GetItemIcon();
        selectedInventory.SelectedItem.ClearTooltip();
    }

    private void UpdateItemDragPosition()
    {
        // Projects the cursor onto the camera's near plane, then keeps the ghost's own z so it
        // stays on its UI layer.
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane));
        mousePosition.z = selectedInventory.SelectedSlotGhost.transform.position.z;
        selectedInventory.SelectedSlotGhost.transform.position = mousePosition;
    }

    /// <summary>
    /// ClearSelection runs whatever the result, so the ghost is hidden and the drag state reset
    /// after every release.
    /// </summary>
    private void HandleMouseButtonUp()
    {
        bool successfulDrop = TryDropOrSwapItem();
        HandleDropResult(successfulDrop);
        ClearSelection();
    }

    /// <summary>
    /// After a worker leaves a work inventory, the workers behind it move down one slot so the
    /// inventory stays packed from slot 0. The worker inventory is left with its gap.
    /// </summary>
    private void ShiftItemsInOriginalInventory()
    {
        if (selectedInventory != null && selectedInventory != ZombieWorkerInventory)
        {
            int index = selectedInventory.AllInventorySlots.IndexOf(selectedInventory.SelectedSlot.gameObject);
            ShiftItemsDown(selectedInventory, index);
        }
    }

    /// <summary>
    /// Picks the unassigned worker with the highest stat for the clicked work (Recruit uses
    /// Constitution, Worship Dexterity, Farm Endurance, Mine Luck) and puts it in that inventory's
    /// next open slot. Construction gets the first worker in slot order.
    /// </summary>
    private void PlaceHighestAvailableZombieInNextAvailableSlot(Inventory ClickedInventory)
    {
        List<Worker> AvailableWorkers = new List<Worker>();
        foreach (var item in ZombieWorkerInventory.AllInventorySlots)
        {
            if (item.GetComponent<InventorySlot>().Item != null)
            {
                AvailableWorkers.Add((Worker)item.GetComponent<InventorySlot>().Item);
            }
        }

        if (AvailableWorkers.Count > 0)
        {
            if (ClickedInventory == RecruitInventory)
            {
                AvailableWorkers.Sort((x, y) => y.ThisWorker.ModifedMonsterStats.Constitution.CompareTo(x.ThisWorker.ModifedMonsterStats.Constitution));
            }
            if (ClickedInventory == WorshipInventory)
            {
                AvailableWorkers.Sort((x, y) => y.ThisWorker.ModifedMonsterStats.Dexterity.CompareTo(x.ThisWorker.ModifedMonsterStats.Dexterity));

            }
            if (ClickedInventory == FarmInventory)
            {
                AvailableWorkers.Sort((x, y) => y.ThisWorker.ModifedMonsterStats.Endurance.CompareTo(x.ThisWorker.ModifedMonsterStats.Endurance));
            }
            if (ClickedInventory == MineInventory)
            {
                AvailableWorkers.Sort((x, y) => y.ThisWorker.ModifedMonsterStats.Luck.CompareTo(x.ThisWorker.ModifedMonsterStats.Luck));

            }

            TryAddToNextAvailableSlot(ClickedInventory, AvailableWorkers[0]);
            Debug.Log(AvailableWorkers[0].ThisWorker.ID);
            // Finds the chosen worker's slot by ID among the occupied slots, so that exact worker
            // is removed from the worker inventory.
            int id = ZombieWorkerInventory.AllInventorySlots.IndexOf(ZombieWorkerInventory.AllInventorySlots
                        .Where(x => x.GetComponent<InventorySlot>().Item != null)
                        .First(x => ((Worker)x.GetComponent<InventorySlot>().Item).ThisWorker.ID == AvailableWorkers[0].ThisWorker.ID));
            ZombieWorkerInventory.AllInventorySlots[id].GetComponent<InventorySlot>().RemoveItemFromSlot();
        }
    }

    /// <summary>
    /// Tries the drop kinds in a fixed order: a swap with an occupied slot first, then a drop onto
    /// a WorkOption button, then a drop into an empty enabled slot.
    /// </summary>
    private bool TryDropOrSwapItem()
    {
        Inventory hoveredInventory = GetInventoryUnderMouse();
        bool wasSlotOriginallyDisabled = selectedInventory.SelectedSlot.IsDisabled;

        if (ShouldSwapItems(hoveredInventory))
        {
            SwapItems(hoveredInventory);
            return true;
        }

        if (CanQuickDrop(wasSlotOriginallyDisabled))
        {
            ShiftItemsInOriginalInventory();
            return true;
        }

        if (CanRegularDrop(hoveredInventory, wasSlotOriginallyDisabled))
        {
            ShiftItemsInOriginalInventory();
            return true;
        }

        return false;
    }

    /// <summary>
    /// The origin slot was emptied when the drag began, so releasing over it is not a swap. Swaps
    /// do not check the hovered slot's disabled state.
    /// </summary>
    private bool ShouldSwapItems(Inventory hoveredInventory)
    {
        return hoveredInventory != null && hoveredInventory.HoveredSlot != null && hoveredInventory.HoveredSlot.Item != null && selectedInventory.SelectedItem != null;
    }

    /// <summary>
    /// Swaps the slot contents before the animation plays, so the reward recount below already sees
    /// the new placement.
    /// </summary>
    private void SwapItems(Inventory hoveredInventory)
    {
        IItem hoveredItem = hoveredInventory.HoveredSlot.Item;

        hoveredInventory.HoveredSlot.RemoveItemFromSlot();
        hoveredInventory.HoveredSlot.AddItemToSlot(selectedInventory.SelectedItem);

        selectedInventory.SelectedSlot.RemoveItemFromSlot();
        selectedInventory.SelectedSlot.AddItemToSlot(hoveredItem);

        AnimateItemSwap(hoveredInventory.HoveredSlot, selectedInventory.SelectedSlot);
        GetCurrentWorkerRewardAmounts();
    }

    /// <summary>
    /// When the cursor is over a WorkOption button, the held worker goes to that work's first
    /// enabled empty slot and the button is highlighted. Success depends only on whether a slot was
    /// free.
    /// </summary>
    private bool CanQuickDrop(bool wasSlotOriginallyDisabled)
    {
        Inventory targetInventory = GetTargetInventoryForQuickDrop();
        if (targetInventory != null)
        {
            bool success = TryAddToNextAvailableSlot(targetInventory, selectedInventory.SelectedItem);
            SetSelectedWork(targetInventory);
            return success;
        }
        return false;
    }

    /// <summary>
    /// Returns the first slot with no item, ignoring disabled state, or null when every slot is
    /// filled.
    /// </summary>
    public InventorySlot GetFirstEmptySlot(Inventory inventory)
    {
        foreach (var slot in inventory.AllInventorySlots)
        {
            var inventorySlot = slot.GetComponent<InventorySlot>();
            if (inventorySlot.Item == null)
            {
                return inventorySlot;
            }
        }
        return null;
    }

    /// <summary>
    /// If several buttons report MouseIsOver, the first match wins, in the order Mining, Farming,
    /// Recruiting, Constructing, Worshiping.
    /// </summary>
    private Inventory GetTargetInventoryForQuickDrop()
    {
        if (Mining.MouseIsOver && MineInventory != null)
        {
            return MineInventory;
        }
        if (Farming.MouseIsOver && FarmInventory != null)
        {
            return FarmInventory;
        }
        if (Recruiting.MouseIsOver && RecruitInventory != null)
        {
            return RecruitInventory;
        }
        if (Constructing.MouseIsOver && ConstructionInventory != null)
        {
            return ConstructionInventory;
        }
        if (Worshiping.MouseIsOver && WorshipInventory != null)
        {
            return WorshipInventory;
        }
        return null;
    }

    private bool CanRegularDrop(Inventory hoveredInventory, bool wasSlotOriginallyDisabled)
    {
        // Reordering inside the worker inventory drops straight into the hovered slot. That slot
        // is empty here, because an occupied one would already have been swapped.
        if (selectedInventory == hoveredInventory && selectedInventory == ZombieWorkerInventory)
        {
            hoveredInventory.HoveredSlot.AddItemToSlot(selectedInventory.SelectedItem);
            selectedInventory.SelectedItem = null;
            return true;
        }

        // Rejects drops outside any inventory, back into the same work inventory, or onto a slot
        // that the packing rule has disabled.
        if (hoveredInventory == null || hoveredInventory == selectedInventory || hoveredInventory.HoveredSlot.IsDisabled)
        {
            Debug.Log("Stop the drop!");
            return false;
        }

        if (hoveredInventory.HoveredSlot != null && hoveredInventory.HoveredSlot.Item == null)
        {
            hoveredInventory.HoveredSlot.AddItemToSlot(selectedInventory.SelectedItem);
            selectedInventory.SelectedItem = null;
            return true;
        }

        return false;
    }

    /// <summary>
    /// On a failed drop the held item goes back into its origin slot; on success the follow-up
    /// updates run.
    /// </summary>
    private void HandleDropResult(bool successfulDrop)
    {
        if (!successfulDrop && IsItemSelected())
        {
            selectedInventory.SelectedSlot.AddItemToSlot(selectedInventory.SelectedItem);
        }
        else if (successfulDrop)
        {
            PostDropActions();
        }
    }

    /// <summary>
    /// Highlights the WorkOption matching the inventory and dims the others. The worker inventory
    /// matches no option, so dropping there leaves all five deselected.
    /// </summary>
    private void SetSelectedWork(Inventory ThisInventory)
    {
        if (ThisInventory == null)
        {
            return;
        }
        DeselectOtherWork(null);
        Debug.Log("trying to select work with: " + ThisInventory.name);
        if (ThisInventory == MineInventory)
        {
            Debug.Log("Mine work");
            Mining.Selected = true;
            Mining.GetComponent<Image>().DOFade(1, 0);
        }
        if (ThisInventory == RecruitInventory)
        {
            Recruiting.Selected = true;
            Recruiting.GetComponent<Image>().DOFade(1, 0);
        }
        if (ThisInventory == FarmInventory)
        {
            Farming.Selected = true;
            Farming.GetComponent<Image>().DOFade(1, 0);
        }
        if (ThisInventory == WorshipInventory)
        {
            Worshiping.Selected = true;
            Worshiping.GetComponent<Image>().DOFade(1, 0);
        }
        if (ThisInventory == ConstructionInventory)
        {
            Constructing.Selected = true;
            Constructing.GetComponent<Image>().DOFade(1, 0);
        }
    }

    /// <summary>
    /// Disabled states are recomputed before the tooltip and rewards, so the next drag sees the new
    /// enabled slots.
    /// </summary>
    private void PostDropActions()
    {
        SetDisabledStateOnInventories();
        Inventory HoveredInventory = GetInventoryUnderMouse();
        SetSelectedWork(HoveredInventory);
        if (HoveredInventory != null && HoveredInventory.HoveredSlot != null && HoveredInventory.HoveredSlot.Item != null)
        {
            HoveredInventory.HoveredSlot.Item.DisplayTooltip();
        }
        GetCurrentWorkerRewardAmounts();


    }

    private void HandleRightClickEvents()
    {
        // Pending shift tweens are finished first, so the hovered slot's item is in its final
        // place before it is moved.
        CompleteAllAnimationsInstantly();
        Inventory hoveredInventory = GetInventoryUnderMouse();
        if (hoveredInventory != null && hoveredInventory.HoveredSlot != null && hoveredInventory.HoveredSlot.Item != null)
        {
            HandleRightClickItemActions(hoveredInventory);
        }
    }

    /// <summary>
    /// Sends the hovered unassigned worker to the inventory of the selected WorkOption. With no
    /// option selected nothing moves, but the rewards are still recomputed.
    /// </summary>
    private void QuickDropWorkerToSelectedWork(Inventory hoveredInventory)
    {
        if (Mining.Selected)
        {
            MoveItemFromInventoryToInventory(hoveredInventory, MineInventory);
        }
        if (Recruiting.Selected)
        {
            MoveItemFromInventoryToInventory(hoveredInventory, RecruitInventory);
        }
        if (Farming.Selected)
        {
            MoveItemFromInventoryToInventory(hoveredInventory, FarmInventory);
        }
        if (Constructing.Selected)
        {
            MoveItemFromInventoryToInventory(hoveredInventory, ConstructionInventory);
        }
        if (Worshiping.Selected)
        {
            MoveItemFromInventoryToInventory(hoveredInventory, WorshipInventory);
        }
        GetCurrentWorkerRewardAmounts();
    }

    private void HandleRightClickItemActions(Inventory hoveredInventory)
    {
        // Hides the worker tooltip by looking up a scene object by name, before the hovered worker
        // is moved.
        GameObject.Find("ZombieTooltip").GetComponent<ZombieToolTip>().ToolTip.SetActive(false);
        if (hoveredInventory.HoveredSlot.Item == null) return;

        // Right-clicking an assigned worker returns it to the worker inventory; right-clicking an
        // unassigned worker sends it to the selected work.
        if (hoveredInventory != ZombieWorkerInventory)
        {
            MoveItemFromInventoryToInventory(hoveredInventory, ZombieWorkerInventory);
        }
        else
        {

            QuickDropWorkerToSelectedWork(hoveredInventory);
        }

    }

    /// <summary>
    /// Moves the hovered item into the target's first empty slot, whether or not that slot is
    /// disabled, then closes the gap it left in the source. A full target leaves everything
    /// unchanged.
    /// </summary>
    private void MoveItemFromInventoryToInventory(Inventory hoveredInventory, Inventory TargetInventory)
    {
        int TotalOccupedSlots = TargetInventory.AllInventorySlots.Count(slot => slot.GetComponent<InventorySlot>().Item != null);
        if (TotalOccupedSlots < TargetInventory.AllInventorySlots.Count)
        {
            var firstEmptySlot = TargetInventory.AllInventorySlots.FirstOrDefault(slot => slot.GetComponent<InventorySlot>().Item == null);
            if (firstEmptySlot != null)
            {
                firstEmptySlot.GetComponent<InventorySlot>().AddItemToSlot(hoveredInventory.HoveredSlot.Item);
                hoveredInventory.HoveredSlot.RemoveItemFromSlot();
                int index = hoveredInventory.AllInventorySlots.IndexOf(hoveredInventory.HoveredSlot.gameObject);
                ShiftItemsDown(hoveredInventory, index);
            }
        }
    }

    private bool IsItemSelected()
    {
        return selectedInventory != null && selectedInventory.SelectedItem != null;
    }

    /// <summary>
    /// Needs selectedInventory to be non-null. HandleItemDragAndDrop only calls it after checking
    /// that, and HandleMouseButtonDown only after assigning it.
    /// </summary>
    private void ClearSelection()
    {
        selectedInventory.SelectedSlotGhost.enabled = false;
        selectedInventory.SelectedSlotGhost.sprite = null;
        selectedInventory.SelectedItem = null;
        selectedInventory = null;
    }

    /// <summary>
    /// Sorts the worker inventory by the stat that each work uses for its reward. Constructing has
    /// no sort, because its reward counts workers and not a stat.
    /// </summary>
    public void SortByWorkType(WorkOption ThisOption)
    {
        if (ThisOption == Mining)
        {
            SorWorkersByStat(AttributeStat.Luck);

        }
        else if (ThisOption == Farming)
        {
            SorWorkersByStat(AttributeStat.Endurance);

        }
        else if (ThisOption == Recruiting)
        {
            SorWorkersByStat(AttributeStat.Constitution);

        }
        else if (ThisOption == Worshiping)
        {
            SorWorkersByStat(AttributeStat.Dexterity);

        }
        else if (ThisOption == Constructing)
        {

        }
        ZombieWorkerInventory.StartWaveMotion();
    }

    /// <summary>
    /// Empties the worker inventory and re-adds its workers in descending order of the chosen stat.
    /// HP sorts by Strength, and any other stat keeps the collected slot order. List.Sort is not
    /// stable, so workers with equal values may change places.
    /// </summary>
    public void SorWorkersByStat(AttributeStat thisStat)
    {
        CompleteAllAnimationsInstantly();
        List<Worker> AvailableWorkers = new List<Worker>();
        foreach (var item in ZombieWorkerInventory.AllInventorySlots)
        {
            if (item.GetComponent<InventorySlot>().Item != null)
            {
                AvailableWorkers.Add((Worker)item.GetComponent<InventorySlot>().Item);
            }
        }
        ZombieWorkerInventory.RemoveAllInventoryItems();

        if (thisStat == AttributeStat.HP)
        {
            AvailableWorkers.Sort((x, y) => y.ThisWorker.ModifedMonsterStats.Strength.CompareTo(x.ThisWorker.ModifedMonsterStats.Strength));
        }
        else if (thisStat == AttributeStat.Constitution)
        {
            AvailableWorkers.Sort((x, y) => y.ThisWorker.ModifedMonsterStats.Constitution.CompareTo(x.ThisWorker.ModifedMonsterStats.Constitution));
        }
        else if (thisStat == AttributeStat.Dexterity)
        {
            AvailableWorkers.Sort((x, y) => y.ThisWorker.ModifedMonsterStats.Dexterity.CompareTo(x.ThisWorker.ModifedMonsterStats.Dexterity));
        }
        else if (thisStat == AttributeStat.Endurance)
        {
            AvailableWorkers.Sort((x, y) => y.ThisWorker.ModifedMonsterStats.Endurance.CompareTo(x.ThisWorker.ModifedMonsterStats.Endurance));
        }
        else if (thisStat == AttributeStat.Luck)
        {
            AvailableWorkers.Sort((x, y) => y.ThisWorker.ModifedMonsterStats.Luck.CompareTo(x.ThisWorker.ModifedMonsterStats.Luck));
        }

        foreach (var item in AvailableWorkers)
        {
            ZombieWorkerInventory.AddItemToInventory(item);
        }
    }

    /// <summary>
    /// Each occupied slot after startingIndex gets a 0.3 s tween whose completion moves its item
    /// down one slot. The loop stops at the first empty slot and refreshes disabled states at that
    /// point.
    /// </summary>
    private void ShiftItemsDown(Inventory inventory, int startingIndex)
    {
        CompleteAllAnimationsInstantly();

        for (int i = startingIndex; i < inventory.AllInventorySlots.Count - 1; i++)
        {
            InventorySlot currentSlot = inventory.AllInventorySlots[i].GetComponent<InventorySlot>();
            InventorySlot nextSlot = inventory.AllInventorySlots[i + 1].GetComponent<InventorySlot>();

            if (nextSlot.Item != null)
            {
                activeTweens.Add(AnimateItemShift(nextSlot, currentSlot));
            }
            else
            {
                SetDisabledStateOnInventories();
                break;
            }
        }
        // Rewards are recomputed at once when no shift tween ran to completion. At the last index
        // the loop never runs, and the short-circuit stops the read past the end: with 4 slots,
        // startingIndex 3 goes straight to the recount.
        if (startingIndex == 0 || startingIndex == inventory.AllInventorySlots.Count - 1 || inventory.AllInventorySlots[startingIndex + 1].GetComponent<InventorySlot>().Item == null)
        {
            GetCurrentWorkerRewardAmounts();
        }
    }

    /// <summary>
    /// True when the slot holds the last occupied position in the worker inventory. When the
    /// inventory is empty, LastOrDefault gives null, so only a null slot matches.
    /// </summary>
    private bool IsLeadingWorker(InventorySlot selectedSlot)
    {
        return ZombieWorkerInventory.AllInventorySlots
            .Select(slot => slot.GetComponent<InventorySlot>())
            .LastOrDefault(slot => slot.Item != null) == selectedSlot;
    }

    /// <summary>
    /// Fills the first slot that is both enabled and empty, which under the packing rule is right
    /// after the last worker. Returns false when no such slot exists.
    /// </summary>
    private bool TryAddToNextAvailableSlot(Inventory inventory, IItem item)
    {
        foreach (var slotObj in inventory.AllInventorySlots)
        {
            var slot = slotObj.GetComponent<InventorySlot>();
            if (!slot.IsDisabled && slot.Item == null)
            {
                slot.AddItemToSlot(item);
                SetDisabledStateOnInventories();
                GetCurrentWorkerRewardAmounts();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An inventory counts as under the mouse when it reports a HoveredSlot; the first one in
    /// allInventories order wins.
    /// </summary>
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

    /// <summary>
    /// maxIndex must not be zero, or the float division yields NaN or infinity. With min 1 and max
    /// 4 at index 0 of 4, biasFactor is about 0.047, so the sum stays below about 1.14 and rounds
    /// or clamps to 1. At index 4 of 4 it is about 0.953, so the result follows the integer that
    /// Random.Range draws.
    /// </summary>
    private int GenerateWeightedRandomValue(int min, int max, int currentIndex, int maxIndex)
    {
        // Normalize the index to a 0-1 range
        float normalizedIndex = (float)currentIndex / maxIndex;

        // We use a logistic function influenced by the normalized index
        // to bias towards max for higher indices
        float k = 6f; // Steepness of the curve

        // The center of the logistic curve is at 0.5 of the normalized index.
        // The further we are from the center, the more biased it is towards min or max.
        float biasFactor = 1 / (1 + Mathf.Exp(-k * (normalizedIndex - 0.5f)));

        // Interpolate between min and max based on the bias factor
        return Mathf.Clamp(Mathf.RoundToInt(Random.value * (1 - biasFactor) + biasFactor * Random.Range(min, max + 1)), min, max);
    }

    /// <summary>
    /// Rolls one multiplier per slot from that inventory's range: Mine and Recruit 1–4, Farm 1–7,
    /// Worship 1–5, Construction 1–3, and 0–0 for any other inventory. Each value is appended to
    /// the list and shown as an "Nx" label on its slot.
    /// </summary>
    private void SetMultipliersForeachInventorySlot(Inventory ThisInventory, List<int> MultiplierList)
    {
        int TotalSlots = ThisInventory.AllInventorySlots.Count;

        for (int i = 0; i < TotalSlots; i++)
        {
            int minValue = 0;
            int maxValue = 0;
            if (ThisInventory == MineInventory)
            {
                minValue = 1;
                maxValue = 4;
            }
            if (ThisInventory == RecruitInventory)
            {
                minValue = 1;
                maxValue = 4;
            }
            if (ThisInventory == FarmInventory)
            {
                minValue = 1;
                maxValue = 7;
            }
            if (ThisInventory == WorshipInventory)
            {
                minValue = 1;
                maxValue = 5;
            }
            if (ThisInventory == ConstructionInventory)
            {
                minValue = 1;
                maxValue = 3;
            }

            int weightedRandom = Generator.GetWeightedRandom(minValue, maxValue, i, ThisInventory.AllInventorySlots.Count);
            MultiplierList.Add(weightedRandom);

            // Instantiate and set the text for the UI component
            var multi = Instantiate(MultiplierPrefab, ThisInventory.AllInventorySlots[i].transform).GetComponent<TextMeshProUGUI>();
            multi.text = weightedRandom.ToString() + "x";
        }

        // PlayerData is given the same list object as the field, so later changes to that field
        // are visible through PlayerData too.
        if (ThisInventory == MineInventory)
        {
            DataManager.Instance.PlayerData.MineMultipliers = MultiplierList;
        }
        if (ThisInventory == RecruitInventory)
        {
            DataManager.Instance.PlayerData.RecruitMultipliers = MultiplierList;
        }
        if (ThisInventory == FarmInventory)
        {
            DataManager.Instance.PlayerData.FarmMultipliers = MultiplierList;
        }
        if (ThisInventory == WorshipInventory)
        {
            DataManager.Instance.PlayerData.WorshipMultipliers = MultiplierList;
        }
        if (ThisInventory == ConstructionInventory)
        {
            DataManager.Instance.PlayerData.ConstructionMultipliers = MultiplierList;
        }

        // Set after any single inventory is rolled, so the next SetAllInventorys call loads the
        // saved lists instead of rolling again.
        DataManager.Instance.PlayerData.WorkMultiHasRefreshedForDay = true;
    }

    /// <summary>
    /// For each work inventory, only the last filled slot and the one after it stay enabled, or
    /// slot 0 alone when the inventory is empty. With 5 slots and workers in 0–2, slots 2 and 3 are
    /// enabled and slots 0, 1 and 4 are disabled.
    /// </summary>
    private void SetDisabledStateOnInventories()
    {
        foreach (var workInventory in allInventories)
        {
            if (workInventory == ZombieWorkerInventory) continue;  // Skip workerInventory

            int lastFilledSlotIndex = -1; // This will store the index of the last filled slot
            for (int i = workInventory.AllInventorySlots.Count - 1; i >= 0; i--)
            {
                if (workInventory.AllInventorySlots[i].GetComponent<InventorySlot>().Item != null)
                {
                    lastFilledSlotIndex = i;
                    break;
                }
            }

            for (int i = 0; i < workInventory.AllInventorySlots.Count; i++)
            {
                var slot = workInventory.AllInventorySlots[i].GetComponent<InventorySlot>();

                if (lastFilledSlotIndex == -1 && i == 0)
                {
                    slot.DisableThisSlot(false, false);
                }
                else if (i == lastFilledSlotIndex || i == lastFilledSlotIndex + 1)
                {
                    slot.DisableThisSlot(false, false);
                }
                else
                {
                    slot.DisableThisSlot(true, false);
                }
            }
        }
    }

    /// <summary>
    /// Iron uses Luck, food Endurance, villagers Constitution and energy Dexterity. Barricades
    /// count one unit per assigned worker, so ConstructionMultipliers is never indexed.
    /// </summary>
    private void GetCurrentWorkerRewardAmounts()
    {
        IronRewards = CalculateReward(MineInventory, MineMultipliers, WorkType.IronMine, (stats) => stats.Luck);
        FoodReward = CalculateReward(FarmInventory, FarmMultipliers, WorkType.Farming, (stats) => stats.Endurance);
        VillagerReward = CalculateReward(RecruitInventory, RecruitMultipliers, WorkType.Recruit, (stats) => stats.Constitution);
        EnergyRewards = CalculateReward(WorshipInventory, WorshipMultipliers, WorkType.Worship, (stats) => stats.Dexterity);
        BarricadeRewards = CalculateReward(ConstructionInventory, ConstructionMultipliers, WorkType.Construct, (stats) => stats.Strength, true);
        GUIController.Instance.FoodBonusText.gameObject.SetActive(true);
        GUIController.Instance.VillagerBonusText.gameObject.SetActive(true);
        GUIController.Instance.IronBonusText.gameObject.SetActive(true);
        GUIController.Instance.BarricadeBonusText.gameObject.SetActive(true);
        GUIController.Instance.EnergyBonusText.gameObject.SetActive(true);
        GUIController.Instance.FoodBonusText.text = "+" + FoodReward.ToString();
        GUIController.Instance.VillagerBonusText.text = "+" + VillagerReward.ToString();
        GUIController.Instance.IronBonusText.text = "+" + IronRewards.ToString();
        GUIController.Instance.BarricadeBonusText.text = "+" + BarricadeRewards.ToString();
        GUIController.Instance.EnergyBonusText.text = "+" + EnergyRewards.ToString();
    }

    /// <summary>
    /// Every occupied slot must hold a Worker, because the cast throws otherwise. The filter yields
    /// only targetInventory, and nothing when the target is the worker inventory.
    /// </summary>
    private int CalculateReward(Inventory targetInventory, IList<int> multipliers, WorkType workType, System.Func<Stats, float> statSelector, bool Only1UnitOfWorkPerSlot = false)
    {
        int reward = 0;

        // Filter workers from allInventories based on the targetInventory
        foreach (Inventory inventory in allInventories.Where(i => i != ZombieWorkerInventory && i == targetInventory))
        {
            for (int i = 0; i < inventory.AllInventorySlots.Count; i++)
            {
                var slot = inventory.AllInventorySlots[i].GetComponent<InventorySlot>();
                if (slot.Item != null)
                {
                    Worker worker = (Worker)slot.Item;
                    int workOutput = 0;
                    // Stat multiplied by multiplier of inventory slot
                    if (Only1UnitOfWorkPerSlot)
                    {
                        workOutput = 1;
                    }
                    else
                    {
                        // Rounds up the stat times the slot multiplier: Luck 2.5 in a 3x slot
                        // gives 7.5, which becomes 8.
                        workOutput = Mathf.CeilToInt(statSelector(worker.ThisWorker.ModifedMonsterStats) * multipliers[i]);
                    }
                    // Each relic can change one worker's output through the ref argument before it
                    // is added to the total.
                    foreach (Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
                    {
                        relic.OnWorkDone(ref workOutput, workType);
                    }
                    reward += workOutput;
                }
            }
        }

        // After the per-worker sums, relics and then meta progressions adjust the whole total, in
        // collection order.
        foreach (Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
        {
            relic.OnWorkPhaseBonus(ref reward, workType);
        }
        foreach (var metaProgressionItem in MetaProgressionManager.Instance.PlayerProgress.metaProgressions)
        {
            metaProgressionItem.OnWorkDone(ref reward, workType);
        }

        return reward;
    }

    /// <summary>
    /// Each image travels toward the other slot over 0.3 s and snaps back to its own position when
    /// done; by then the slots already hold the swapped items.
    /// </summary>
    private void AnimateItemSwap(InventorySlot slot1, InventorySlot slot2)
    {
        // Complete all ongoing animations instantly
        CompleteAllAnimationsInstantly();

        // Swap positions smoothly
        Vector3 slot1OriginalPosition = slot1.ItemImageObject.transform.position;
        Vector3 slot2OriginalPosition = slot2.ItemImageObject.transform.position;

        Tween tween1 = slot1.ItemImageObject.transform.DOMove(slot2OriginalPosition, 0.3f)
            .OnComplete(() => slot1.ItemImageObject.transform.position = slot1OriginalPosition);

        Tween tween2 = slot2.ItemImageObject.transform.DOMove(slot1OriginalPosition, 0.3f)
            .OnComplete(() => slot2.ItemImageObject.transform.position = slot2OriginalPosition);

        activeTweens.Add(tween1);
        activeTweens.Add(tween2);
    }

    /// <summary>
    /// On completion the image returns to its slot's origin and the item moves into currentSlot,
    /// then states and rewards refresh. Returns null when the slot has no image object.
    /// </summary>
    private Tween AnimateItemShift(InventorySlot nextSlot, InventorySlot currentSlot)
    {
        if (nextSlot.ItemImageObject != null)
        {
            return nextSlot.ItemImageObject.transform.DOMove(currentSlot.transform.position, 0.3f)
                .OnComplete(() =>
                {
                    nextSlot.ItemImageObject.transform.localPosition = Vector3.zero;
                    currentSlot.AddItemToSlot(nextSlot.Item);
                    nextSlot.RemoveItemFromSlot();
                    SetDisabledStateOnInventories();
                    GetCurrentWorkerRewardAmounts();
                });
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Iterates over a copy because Complete(true) fires OnComplete callbacks. Only active, playing
    /// tweens are finished; the list is then cleared, so paused tweens stop being tracked.
    /// </summary>
    private void CompleteAllAnimationsInstantly()
    {
        foreach (Tween tween in new List<Tween>(activeTweens))
        {
            if (tween.IsActive() && tween.IsPlaying())
            {
                tween.Complete(true); // Completes the tween instantly
            }
        }
        activeTweens.Clear();
    }
}
