/*
 * Runs the lab screen, where the player builds zombies from body parts, equips weapons and armor,
 * and repairs or breaks apart zombies already raised. Each frame, Update handles hotkeys and then
 * the mouse. A left press lifts the hovered item into a ghost image. The release either places it
 * through PlacePart, swaps it through SwapParts, or puts it back. PreviewMonster is the new zombie
 * built from the parts on the pentagram. When MonsterUpForRepair is set, it is an existing roster
 * zombie whose edits go straight to DataManager's player inventory. The stat card is refreshed
 * through UpdateStatPreview after each change.
 */
using DarkTonic.MasterAudio;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;

/// <summary>
/// This is a scene singleton reached through Instance. A second copy destroys its own GameObject in
/// Awake.
/// </summary>
public class LabController : MonoBehaviour
{
    public static LabController Instance { get; private set; }

    /// <summary>
    /// This is the roster zombie being edited. Null means the lab is assembling a new zombie on the
    /// pentagram. Many branches below choose between this and PreviewMonster by testing it for
    /// null.
    /// </summary>
    public Monster MonsterUpForRepair;

    /// <summary>
    /// This is the zombie being assembled. Its body is rebuilt from the pentagram slots after each
    /// pentagram change. It is replaced with an empty body after raising a zombie, breaking one
    /// down, or choosing one for repair.
    /// </summary>
    public Monster PreviewMonster;

    /// <summary>
    /// This grid holds loose parts only. It is loaded with the Part items from player data, minus
    /// any already lying on the pentagram.
    /// </summary>
    public Inventory PlayerInventory;

    /// <summary>
    /// Slots here are created at runtime where a part is dropped, one per part, and destroyed when
    /// the part leaves. Its slot count is the number of parts in the new zombie.
    /// </summary>
    public Inventory PentagramInventory;

    /// <summary>
    /// This is the weapon and armor grid on the Items tab.
    /// </summary>
    public Inventory ItemInventory;

    /// <summary>
    /// The order of this list decides which inventory GetInventoryUnderMouse reports: the first one
    /// with a hovered slot wins.
    /// </summary>
    private List<Inventory> allInventories;

    /// <summary>
    /// This is the inventory an item was lifted from by a left press. It is set back to null when
    /// the button is released.
    /// </summary>
    public Inventory SelectedInventory;

    public GameObject RosterContent;

    public GameObject RosterPrefab;

    public TextMeshProUGUI RaiseDestroyButtonText;

    public GameObject MonsterCardMain;
    public MonsterCard WorkshopMonsterCard;

    public GameObject PartsTab;

    public Button PartsButton;

    public GameObject ItemTab;

    public Button ItemButton;

    private Button SelectedButton;

    public GameObject MaxZombieWarning;

    public GameObject MinPartsWarning;

    public GameObject InventorySpaceWarning;

    /// <summary>
    /// This is true between a left press that took an item out of its slot and the release. It
    /// blocks right-click actions, and it tells the release to put the item back if it was not
    /// placed.
    /// </summary>
    private bool HoldingAPartInHand;

    public GameObject PartDropFX;

    public Sprite TelTalNecro;
    public Sprite AdjovNecro;
    public Sprite RhalNecro;
    public Sprite SpringstepNecro;

    public SpriteRenderer BGSprite;

    /// <summary>
    /// This is the largest number of parts a zombie can hold. It starts at 4 and is passed by ref
    /// to each collected relic in Start. If relics raise it to 5, the pentagram and the repair card
    /// accept a fifth part. The minimum of 4 in AnimateMonster is separate and does not move with
    /// it.
    /// </summary>
    private int TotalPartsForZombies = 4;


    private void Awake()
    {
        // This keeps the first controller as Instance.
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            // The duplicate removes its whole GameObject, so only the first controller keeps
            // handling input.
            Destroy(gameObject);
        }
    }

    void Start()
    {
        // The background is chosen by exact necromancer name. A name that matches none of the four
        // keeps whatever sprite BGSprite already had.
        if (DataManager.Instance.PlayerData.SelectedNecromancer.NecromancerName == "Rhal")
        {
            BGSprite.sprite = RhalNecro;
        }

        if (DataManager.Instance.PlayerData.SelectedNecromancer.NecromancerName == "Tel'Tal")
        {
            BGSprite.sprite = TelTalNecro;
        }

        if (DataManager.Instance.PlayerData.SelectedNecromancer.NecromancerName == "Adjov")
        {
            BGSprite.sprite = AdjovNecro;
        }

        if (DataManager.Instance.PlayerData.SelectedNecromancer.NecromancerName == "Springstep")
        {
            BGSprite.sprite = SpringstepNecro;
        }

        MinPartsWarning.SetActive(false);
        MaxZombieWarning.SetActive(false);

        MonsterUpForRepair = null;

        // The preview starts with an empty body, so later body rebuilds and equipment changes
        // always have a monster to write to.
        PreviewMonster = new Monster(new Body());

        // The card's parts, weapon and armor inventories are listed here so that drags onto the
        // monster card are detected by GetInventoryUnderMouse.
        allInventories = new List<Inventory>
        {
            PlayerInventory, PentagramInventory, WorkshopMonsterCard.CardPartsInventory, ItemInventory,
            WorkshopMonsterCard.WeaponInventory, WorkshopMonsterCard.ArmorInventory


        };

        LoadAllPlayerInventoryFromDataManager();

        LoadAllMonstersIntoRoaster();

        // Passing null hides both monster cards until a part is placed or a zombie is chosen.
        UpdateStatPreview(null, false, false);

        // LoadPartsTab reloads the loose parts grid once more and sets the tab buttons' colors.
        LoadPartsTab();

        // Relics adjust the parts limit only after the lab has loaded. The new limit applies to
        // every later drop and right click.
        foreach (var item in DataManager.Instance.PlayerData.CollectedRelics)
        {
            item.OnCalculateTotalPartsForZombies(ref TotalPartsForZombies);
        }
    }

    void Update()
    {
        PlayerInput();
    }

    void PlayerInput()
    {
        // Right click is handled before the left-button steps, so a right click ignores a drag
        // only once HoldingAPartInHand has been set by an earlier left press.
        Hotkeys();

        RightClickItem();

        LeftClickDown();

        DragItem();

        LeftClickUp();
    }

    void Hotkeys()
    {
        // Return raises a new zombie only when no zombie is under repair.
        if (Input.GetKeyDown(KeyCode.Return) && MonsterUpForRepair == null)
        {
            AnimateMonster();
        }

        // Backspace breaks down the repair zombie, with the same inventory space check as
        // RaiseOrBreakZombie.
        if (Input.GetKeyDown(KeyCode.Backspace) && MonsterUpForRepair != null)
        {
            int totalParts = MonsterUpForRepair.MonsterBody.BodyParts.Count;
            // Only Part items are counted, because breaking down returns parts to the parts grid.
            // Returned weapons and armor are not counted against the limit.
            int totalPlayerInventoryParts = DataManager.Instance.PlayerData.PlayerInventoryItems.Where(x => x is Part).Count();

            // For example, a 5-part zombie with 18 loose parts and a maximum of 20 gives 23 > 20.
            // The warning is shown and nothing is broken down.
            if (totalParts + totalPlayerInventoryParts > DataManager.Instance.PlayerData.MaxPlayerInventorySize)
            {
                InventorySpaceWarning.SetActive(true);
                return;
            }

            BreakDownMonster();

            RaiseDestroyButtonText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Lab_RiaseButton").Value;
        }
    }

    void LeftClickDown()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Vertical scrolling of the parts list is turned off while the button is down, so a
            // drag moves the item instead of the list. LeftClickUp turns it back on.
            PartsTab.GetComponent<ScrollRect>().vertical = false;
            Inventory InventoryUnderMouse = GetInventoryUnderMouse();

            if (InventoryUnderMouse != null)
            {
                // The inventory is recorded even when the hovered slot is empty. The early return
                // below then leaves SelectedItem null, so the drag and release steps do nothing.
                SelectedInventory = InventoryUnderMouse;

                if (InventoryUnderMouse.HoveredSlot.Item == null)
                {
                    return;
                }

                // An item is lifted only when the inventory reports a SelectedItem. Its tooltip is
                // cleared, it is taken out of its slot, and the ghost image takes its icon to
                // follow the cursor.
                if (SelectedInventory.SelectedItem != null)
                {
                    Debug.Log("Left click selected");
                    HoldingAPartInHand = true;
                    SelectedInventory.SelectedItem.ClearTooltip();
                    SelectedInventory.SelectedSlot.RemoveItemFromSlot();
                    SelectedInventory.SelectedSlotGhost.sprite = SelectedInventory.SelectedItem.GetItemIcon();
                    SelectedInventory.SelectedSlotGhost.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// This rebuilds the Items grid from player data with weapons and armor only. Parts go to
    /// PlayerInventory instead. Weapons and armor held by a repair zombie are not in player data,
    /// so they do not appear here.
    /// </summary>
    void LoadPlayeritemInventory()
    {
        ItemInventory.RemoveAllInventoryItems();

        foreach (var item in DataManager.Instance.PlayerData.PlayerInventoryItems)
        {
            if (item is IWeapon || item is IArmor)
            {
                ItemInventory.AddItemToInventory(item);
            }
        }
    }

    /// <summary>
    /// The active tab's button is white and the other is tinted 0.8 grey. The parts grid is
    /// reloaded from DataManager so it shows changes made while the Items tab was open.
    /// </summary>
    public void LoadPartsTab()
    {
        PartsTab.SetActive(true);
        PartsButton.GetComponent<Image>().color = Color.white;
        ItemButton.GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f, 1);
        ItemTab.SetActive(false);
        LoadAllPlayerInventoryFromDataManager();
    }

    /// <summary>
    /// Switching to the Items tab rebuilds ItemInventory from player data. RightClickItem relies on
    /// this to show an unequipped item.
    /// </summary>
    public void LoadItemTab()
    {
        PartsTab.SetActive(false);
        ItemTab.SetActive(true);
        ItemButton.GetComponent<Image>().color = Color.white;
        PartsButton.GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f, 1);
        LoadPlayeritemInventory();
    }

    void DragItem()
    {
        // While the button is held, the ghost follows the mouse in screen coordinates.
        if (Input.GetMouseButton(0))
        {
            if (SelectedInventory == null || SelectedInventory.SelectedItem == null)
            {
                return;
            }

            Vector2 position = Input.mousePosition;
            SelectedInventory.SelectedSlotGhost.transform.position = position;
        }
    }

    void LeftClickUp()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // This turns scrolling back on for every release, whether or not an item was being
            // dragged.
            PartsTab.GetComponent<ScrollRect>().vertical = true;

            if (SelectedInventory != null && SelectedInventory.SelectedItem != null)
            {
                bool SwappedPlaced = false;

                // Dropping on a hovered slot that holds an item means a swap. Dropping on an empty
                // hovered slot means a place. With no hovered slot at all, a drop inside the
                // pentagram rectangle still counts, because an empty pentagram area has no slots
                // until a part is dropped there.
                if (GetInventoryUnderMouse() != null)
                {
                    if (GetInventoryUnderMouse().HoveredSlot != null)
                    {
                        if (GetInventoryUnderMouse().HoveredSlot.Item != null)
                        {
                            if (SelectedInventory != null && GetInventoryUnderMouse() != null)
                            {
                                SwappedPlaced = SwapParts(SelectedInventory, GetInventoryUnderMouse());
                            }
                        }
                        else if (GetInventoryUnderMouse().HoveredSlot.Item == null)
                        {
                            SwappedPlaced = PlacePart(SelectedInventory, GetInventoryUnderMouse());
                        }
                    }
                }
                else if (IfOverZombieBody())
                {
                    // The pentagram accepts drops only from PlayerInventory, and only below the
                    // parts limit (see PlacePart).
                    SwappedPlaced = PlacePart(SelectedInventory, PentagramInventory);

                    if (SwappedPlaced)
                    {
                        // A successful drop onto the pentagram switches the lab back to building a
                        // new zombie. The button label returns to the raise text.
                        MonsterUpForRepair = null;

                        RaiseDestroyButtonText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Lab_RiaseButton").Value;
                    }
                }

                // An item that was lifted but not placed goes back into the slot it came from.
                if (!SwappedPlaced && HoldingAPartInHand)
                {
                    SelectedInventory.SelectedSlot.AddItemToSlot(SelectedInventory.SelectedItem);
                }

                // The sound is chosen by the dropped item's type. The roster is rebuilt so its
                // entries show any change to a repair zombie.
                if (SwappedPlaced)
                {
                    if (SelectedInventory.SelectedItem is Part)
                    {
                        MasterAudio.PlaySoundAndForget("PartSquish1");
                    }

                    if (SelectedInventory.SelectedItem is IWeapon)
                    {
                        MasterAudio.PlaySoundAndForget("WeaponEquip");
                    }

                    if (SelectedInventory.SelectedItem is IArmor)
                    {
                        MasterAudio.PlaySoundAndForget("ArmorEquip");
                    }

                    LoadAllMonstersIntoRoaster();
                }

                // The drag state is cleared on every release, whether or not the move succeeded.
                SelectedInventory.SelectedSlotGhost.enabled = false;
                SelectedInventory.SelectedItem = null;
                SelectedInventory = null;
                HoldingAPartInHand = false;
            }
        }
    }

    bool IfOverZombieBody()
    {
        // No camera is passed, so the mouse position is tested directly in screen space, as for a
        // Screen Space Overlay canvas.
        if (RectTransformUtility.RectangleContainsScreenPoint(PentagramInventory.gameObject.GetComponent<RectTransform>(), Input.mousePosition))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// This handles a drop onto an empty slot. The branches are checked in order, and the first
    /// source and target pair that matches does the move and returns true. If no pair matches, it
    /// returns false and the caller puts the item back.
    /// </summary>
    bool PlacePart(Inventory From, Inventory To)
    {
        IItem FromItem = From.SelectedItem;

        InventorySlot ToSlot = To.HoveredSlot;

        // This unequips a weapon into the Items grid. In repair mode the weapon goes back into
        // player data. A preview weapon was never removed from player data, because AnimateMonster
        // removes equipment only when the zombie is raised, so it is only cleared from the
        // preview.
        if (From == WorkshopMonsterCard.WeaponInventory && To == ItemInventory)
        {
            From.SelectedSlot.RemoveItemFromSlot();

            Debug.Log("remove weapon");
            ToSlot.AddItemToSlot(FromItem);

            if (MonsterUpForRepair != null)
            {
                DataManager.Instance.AddItemToPlayerInventory(FromItem);
                MonsterUpForRepair.HeldWeapon = null;
                UpdateStatPreview(MonsterUpForRepair, true, false);
            }

            else
            {
                PreviewMonster.HeldWeapon = null;
                UpdateStatPreview(PreviewMonster, false, false);
            }

            return true;
        }

        // This does the same for armor. The player data update comes after the stat refresh, and
        // it still happens only in repair mode.
        if (From == WorkshopMonsterCard.ArmorInventory && To == ItemInventory)
        {
            From.SelectedSlot.RemoveItemFromSlot();

            ToSlot.AddItemToSlot(FromItem);

            if (MonsterUpForRepair != null)
            {
                MonsterUpForRepair.HeldArmor = null;
                UpdateStatPreview(MonsterUpForRepair, true, false);
            }

            else
            {
                PreviewMonster.HeldArmor = null;
                UpdateStatPreview(PreviewMonster, false, false);
            }

            if (MonsterUpForRepair != null) DataManager.Instance.AddItemToPlayerInventory(FromItem);

            return true;
        }

        // This equips a weapon from the grid. Player data loses the item only for a repair zombie.
        // For the preview, it stays there until the zombie is raised.
        if (From == ItemInventory && FromItem is IWeapon && To == WorkshopMonsterCard.WeaponInventory)
        {
            Debug.Log("move item");
            From.SelectedSlot.RemoveItemFromSlot();

            ToSlot.AddItemToSlot(FromItem);

            if (MonsterUpForRepair != null)
            {
                MonsterUpForRepair.HeldWeapon = (IWeapon)FromItem;
                DataManager.Instance.RemoveItemFromPlayerInventory(FromItem);
                UpdateStatPreview(MonsterUpForRepair, true, false);
            }

            else
            {
                PreviewMonster.HeldWeapon = (IWeapon)FromItem;
                UpdateStatPreview(PreviewMonster, false, false);
            }
            return true;
        }

        // This equips armor from the grid, following the same repair-or-preview split as the
        // weapon branch above.
        if (From == ItemInventory && FromItem is IArmor && To == WorkshopMonsterCard.ArmorInventory)
        {
            Debug.Log("move item");
            From.SelectedSlot.RemoveItemFromSlot();

            ToSlot.AddItemToSlot(FromItem);

            if (MonsterUpForRepair != null)
            {
                MonsterUpForRepair.HeldArmor = (IArmor)FromItem;
                DataManager.Instance.RemoveItemFromPlayerInventory(FromItem);
                UpdateStatPreview(MonsterUpForRepair, true, false);
            }

            else
            {
                PreviewMonster.HeldArmor = (IArmor)FromItem;
                UpdateStatPreview(PreviewMonster, false, false);
            }
            return true;
        }

        // A part dropped on the pentagram needs a free place below the parts limit. A new slot is
        // created at the cursor, and the part goes into the first empty pentagram slot. That is
        // the new slot when all earlier slots are full. The part stays in player data until
        // AnimateMonster removes it.
        if (From == PlayerInventory && To == PentagramInventory && PentagramInventory.AllInventorySlots.Count < TotalPartsForZombies)
        {
            Debug.Log("Drop in body");
            GameObject Slot1 = PentagramInventory.CreateInventorySlotAtLocation(Input.mousePosition);

            Instantiate(PartDropFX, Camera.main.ScreenToWorldPoint(Slot1.transform.position), Quaternion.identity);

            TryToAddItemToAnyOpenInventorySlot(PentagramInventory, FromItem);

            From.SelectedSlot.RemoveItemFromSlot();

            // The preview body is rebuilt from every pentagram slot in slot order. Its stats are
            // then reset through MonsterInitOverride before the card is refreshed.
            PreviewMonster.MonsterBody = CreateBodyFromParts();

            PreviewMonster.MonsterInitOverride();

            UpdateStatPreview(PreviewMonster, false, false);

            return true;
        }

        // A loose part dropped into the repair card joins that zombie's body straight away and
        // leaves player data. This branch reads MonsterUpForRepair without a null test.
        if (From == PlayerInventory && To == WorkshopMonsterCard.CardPartsInventory)
        {
            From.SelectedSlot.RemoveItemFromSlot();
            DataManager.Instance.RemoveItemFromPlayerInventory(FromItem);
            MonsterUpForRepair.MonsterBody.AddBodyPart((Part)FromItem);
            ToSlot.AddItemToSlot(FromItem);
            UpdateStatPreview(MonsterUpForRepair, true, false);
            return true;
        }

        return false;
    }

    /// <summary>
    /// This handles a drop onto an occupied slot. The two items exchange slots first, and then the
    /// monster and player data are updated to match. It returns false when no pair matches.
    /// </summary>
    bool SwapParts(Inventory From, Inventory To)
    {
        IItem FromItem = From.SelectedItem;
        IItem ToItem = To.HoveredSlot.Item;

        if (To == WorkshopMonsterCard.CardPartsInventory && From == PlayerInventory)
        {
            Debug.Log("inside");
            From.SelectedSlot.AddItemToSlot(ToItem);
            To.HoveredSlot.AddItemToSlot(FromItem);
            // The new part takes the list index of the part it displaces. For example, swapping
            // into the slot showing BodyParts[2] replaces index 2, so the body order stays the
            // same.
            MonsterUpForRepair.MonsterBody.ReplacePartAtIndex(MonsterUpForRepair.MonsterBody.BodyParts.IndexOf((Part)ToItem), (Part)FromItem);
            DataManager.Instance.RemoveItemFromPlayerInventory(FromItem);
            DataManager.Instance.AddItemToPlayerInventory(ToItem);
            UpdateStatPreview(MonsterUpForRepair, true, true);
            return true;
        }

        // This is the reverse of the swap above: a card part is dropped on a loose part, and the
        // loose part takes its index in the body.
        if (To == PlayerInventory && From == WorkshopMonsterCard.CardPartsInventory)
        {
            From.SelectedSlot.AddItemToSlot(ToItem);
            To.HoveredSlot.AddItemToSlot(FromItem);
            MonsterUpForRepair.MonsterBody.ReplacePartAtIndex(MonsterUpForRepair.MonsterBody.BodyParts.IndexOf((Part)FromItem), (Part)ToItem);
            DataManager.Instance.RemoveItemFromPlayerInventory(ToItem);
            DataManager.Instance.AddItemToPlayerInventory(FromItem);
            UpdateStatPreview(MonsterUpForRepair, true, true);
            return true;
        }

        // This swaps armor from the grid onto the card. In repair mode the previously held armor
        // returns to player data and the new armor leaves it.
        if (To == WorkshopMonsterCard.ArmorInventory && FromItem is IArmor && From == ItemInventory)
        {
            From.SelectedSlot.AddItemToSlot(ToItem);
            To.HoveredSlot.AddItemToSlot(FromItem);

            if (MonsterUpForRepair != null)
            {
                MonsterUpForRepair.HeldArmor = (IArmor)FromItem;
                UpdateStatPreview(MonsterUpForRepair, true, false);
                DataManager.Instance.RemoveItemFromPlayerInventory(FromItem);
                DataManager.Instance.AddItemToPlayerInventory(ToItem);
            }

            else
            {
                PreviewMonster.HeldArmor = (IArmor)FromItem;
                UpdateStatPreview(PreviewMonster, false, false);
            }
            return true;
        }

        // This does the same swap for weapons.
        if (To == WorkshopMonsterCard.WeaponInventory && FromItem is IWeapon && From == ItemInventory)
        {
            From.SelectedSlot.AddItemToSlot(ToItem);
            To.HoveredSlot.AddItemToSlot(FromItem);

            if (MonsterUpForRepair != null)
            {
                MonsterUpForRepair.HeldWeapon = (IWeapon)FromItem;
                UpdateStatPreview(MonsterUpForRepair, true, false);
                DataManager.Instance.RemoveItemFromPlayerInventory(FromItem);
                DataManager.Instance.AddItemToPlayerInventory(ToItem);
            }

            else
            {
                PreviewMonster.HeldWeapon = (IWeapon)FromItem;
                UpdateStatPreview(PreviewMonster, false, false);
            }
            return true;
        }

        // Here an equipped weapon is dropped onto a weapon in the grid, so the grid weapon becomes
        // the held one.
        if (To == ItemInventory && FromItem is IWeapon && ToItem is IWeapon && From == WorkshopMonsterCard.WeaponInventory)
        {
            From.SelectedSlot.AddItemToSlot(ToItem);
            To.HoveredSlot.AddItemToSlot(FromItem);

            if (MonsterUpForRepair != null)
            {
                MonsterUpForRepair.HeldWeapon = (IWeapon)ToItem;
                UpdateStatPreview(MonsterUpForRepair, true, false);
                DataManager.Instance.RemoveItemFromPlayerInventory(ToItem);
                DataManager.Instance.AddItemToPlayerInventory(FromItem);
            }

            else
            {
                PreviewMonster.HeldWeapon = (IWeapon)ToItem;
                UpdateStatPreview(PreviewMonster, false, false);
            }
            return true;
        }

        // Because && binds tighter than ||, this matches loose-to-pentagram and pentagram-to-loose
        // swaps. Only slot contents change, so the slot count and the parts limit are unaffected.
        if (To == PentagramInventory && From == PlayerInventory || To == PlayerInventory && From == PentagramInventory)
        {
            From.SelectedSlot.AddItemToSlot(ToItem);
            To.HoveredSlot.AddItemToSlot(FromItem);

            PreviewMonster.MonsterBody = CreateBodyFromParts();

            PreviewMonster.MonsterInitOverride();

            UpdateStatPreview(PreviewMonster, false, false);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Right click performs quick moves without dragging, and it is ignored while an item is held.
    /// Each target inventory is tested in a separate if statement. GetInventoryUnderMouse is called
    /// again for each test.
    /// </summary>
    void RightClickItem()
    {
        if (Input.GetMouseButtonDown(1) && HoldingAPartInHand == false)
        {
            Debug.Log("Right click selected");

            Inventory InventoryUnderMouse = GetInventoryUnderMouse();

            // Right-clicking empty space or an empty slot does nothing.
            if (InventoryUnderMouse == null || InventoryUnderMouse.HoveredSlot.Item == null)
            {
                return;
            }

            // Right-clicking the armor slot unequips the armor into the Items grid. In repair mode
            // it is also returned to player data.
            if (GetInventoryUnderMouse() == WorkshopMonsterCard.ArmorInventory)
            {
                if (MonsterUpForRepair != null)
                {
                    DataManager.Instance.AddItemToPlayerInventory(MonsterUpForRepair.HeldArmor);
                    ItemInventory.AddItemToInventory(MonsterUpForRepair.HeldArmor);
                    MonsterUpForRepair.HeldArmor = null;
                    InventoryUnderMouse.HoveredSlot.Item.ClearTooltip();
                    MasterAudio.PlaySoundAndForget("ArmorEquip");
                    UpdateStatPreview(MonsterUpForRepair, true, true);
                }

                else if (PreviewMonster != null)
                {
                    ItemInventory.AddItemToInventory(PreviewMonster.HeldArmor);
                    PreviewMonster.HeldArmor = null;
                    InventoryUnderMouse.HoveredSlot.Item.ClearTooltip();
                    MasterAudio.PlaySoundAndForget("ArmorEquip");
                    UpdateStatPreview(PreviewMonster, false, true);
                }

                // If the Parts tab is open, the view switches to the Items tab so the returned
                // item can be seen. LoadItemTab rebuilds the grid from player data.
                if (PartsTab.activeSelf == true)
                {
                    LoadItemTab();
                }
            }

            // This unequips the weapon, mirroring the armor case above.
            if (GetInventoryUnderMouse() == WorkshopMonsterCard.WeaponInventory)
            {
                if (MonsterUpForRepair != null)
                {
                    DataManager.Instance.AddItemToPlayerInventory(MonsterUpForRepair.HeldWeapon);
                    ItemInventory.AddItemToInventory(MonsterUpForRepair.HeldWeapon);
                    MonsterUpForRepair.HeldWeapon = null;
                    InventoryUnderMouse.HoveredSlot.Item.ClearTooltip();
                    MasterAudio.PlaySoundAndForget("WeaponEquip");
                    UpdateStatPreview(MonsterUpForRepair, true, true);
                }

                else if (PreviewMonster != null)
                {
                    ItemInventory.AddItemToInventory(PreviewMonster.HeldWeapon);
                    PreviewMonster.HeldWeapon = null;
                    InventoryUnderMouse.HoveredSlot.Item.ClearTooltip();
                    MasterAudio.PlaySoundAndForget("WeaponEquip");
                    UpdateStatPreview(PreviewMonster, false, true);
                }

                if (PartsTab.activeSelf == true)
                {
                    LoadItemTab();
                }
            }

            // Right-clicking a weapon or armor in the grid equips it. An empty hand takes it
            // directly. A full hand swaps, sending the held item back to the grid and, in repair
            // mode, back to player data.
            if (GetInventoryUnderMouse() == ItemInventory && ItemInventory.HoveredSlot != null)
            {
                if (MonsterUpForRepair != null)
                {
                    Debug.Log("monster up for repair");
                    if (MonsterUpForRepair.HeldWeapon == null)
                    {
                        if (ItemInventory.HoveredSlot.Item is IWeapon)
                        {
                            Debug.Log("adding weapon");
                            MonsterUpForRepair.HeldWeapon = (IWeapon)ItemInventory.HoveredSlot.Item;
                            DataManager.Instance.RemoveItemFromPlayerInventory(ItemInventory.HoveredSlot.Item);
                            ItemInventory.HoveredSlot.Item.ClearTooltip();
                            ItemInventory.HoveredSlot.RemoveItemFromSlot();
                            MasterAudio.PlaySoundAndForget("WeaponEquip");
                            UpdateStatPreview(MonsterUpForRepair, true, true);
                        }
                    }

                    if (MonsterUpForRepair.HeldWeapon != null)
                    {
                        if (ItemInventory.HoveredSlot.Item is IWeapon)
                        {
                            Debug.Log("Swap weapon");
                            DataManager.Instance.AddItemToPlayerInventory(MonsterUpForRepair.HeldWeapon);
                            ItemInventory.AddItemToInventory(MonsterUpForRepair.HeldWeapon);
                            MonsterUpForRepair.HeldWeapon = (IWeapon)ItemInventory.HoveredSlot.Item;
                            DataManager.Instance.RemoveItemFromPlayerInventory(ItemInventory.HoveredSlot.Item);
                            ItemInventory.HoveredSlot.Item.ClearTooltip();
                            ItemInventory.HoveredSlot.RemoveItemFromSlot();
                            MasterAudio.PlaySoundAndForget("WeaponEquip");
                            UpdateStatPreview(MonsterUpForRepair, true, true);
                        }
                    }

                    if (MonsterUpForRepair.HeldArmor == null)
                    {
                        if (ItemInventory.HoveredSlot.Item is IArmor)
                        {
                            Debug.Log("adding Armor");
                            MonsterUpForRepair.HeldArmor = (IArmor)ItemInventory.HoveredSlot.Item;
                            DataManager.Instance.RemoveItemFromPlayerInventory(ItemInventory.HoveredSlot.Item);
                            ItemInventory.HoveredSlot.Item.ClearTooltip();
                            ItemInventory.HoveredSlot.RemoveItemFromSlot();
                            MasterAudio.PlaySoundAndForget("ArmorEquip");
                            UpdateStatPreview(MonsterUpForRepair, true, true);
                        }
                    }

                    if (MonsterUpForRepair.HeldArmor != null)
                    {
                        if (ItemInventory.HoveredSlot.Item is IArmor)
                        {
                            Debug.Log("Swap Armor");
                            DataManager.Instance.AddItemToPlayerInventory(MonsterUpForRepair.HeldArmor);
                            ItemInventory.AddItemToInventory(MonsterUpForRepair.HeldArmor);
                            MonsterUpForRepair.HeldArmor = (IArmor)ItemInventory.HoveredSlot.Item;
                            DataManager.Instance.RemoveItemFromPlayerInventory(ItemInventory.HoveredSlot.Item);
                            ItemInventory.HoveredSlot.Item.ClearTooltip();
                            ItemInventory.HoveredSlot.RemoveItemFromSlot();
                            MasterAudio.PlaySoundAndForget("ArmorEquip");
                            UpdateStatPreview(MonsterUpForRepair, true, true);
                        }
                    }
                }

                // In preview mode, an item is equipped only into an empty hand. Player data is
                // left unchanged until the zombie is raised.
                if (PreviewMonster.HeldWeapon == null && PreviewMonster != null && ItemInventory.HoveredSlot.Item is IWeapon)
                {
                    Debug.Log("adding weapon");
                    PreviewMonster.HeldWeapon = (IWeapon)ItemInventory.HoveredSlot.Item;
                    ItemInventory.HoveredSlot.Item.ClearTooltip();
                    ItemInventory.HoveredSlot.RemoveItemFromSlot();
                    MasterAudio.PlaySoundAndForget("WeaponEquip");
                    UpdateStatPreview(PreviewMonster, false, true);
                }

                if (PreviewMonster.HeldArmor == null && PreviewMonster != null && ItemInventory.HoveredSlot.Item is IArmor)
                {
                    Debug.Log("adding armor");
                    MasterAudio.PlaySoundAndForget("ArmorEquip");
                    PreviewMonster.HeldArmor = (IArmor)ItemInventory.HoveredSlot.Item;
                    ItemInventory.HoveredSlot.Item.ClearTooltip();
                    ItemInventory.HoveredSlot.RemoveItemFromSlot();
                    UpdateStatPreview(PreviewMonster, false, true);
                }
            }

            // Right-clicking a loose part adds it to the repair zombie when the repair card has
            // room. Otherwise, the parts on the pentagram are sent back to the parts grid, repair
            // mode is left, and the part goes to the pentagram below.
            if (GetInventoryUnderMouse() == PlayerInventory && PlayerInventory.HoveredSlot != null && PlayerInventory.HoveredSlot.Item != null)
            {
                if (MonsterUpForRepair != null)
                {
                    if (WorkshopMonsterCard.CardPartsInventory.AllInventorySlots.Count < TotalPartsForZombies)
                    {
                        // The part is appended to the body list, and MonsterInitOverride resets
                        // the monster's stats before the card is refreshed.
                        MonsterUpForRepair.MonsterBody.BodyParts.Add((Part)PlayerInventory.HoveredSlot.Item);
                        MasterAudio.PlaySoundAndForget("PartSquish1");
                        DataManager.Instance.RemoveItemFromPlayerInventory(PlayerInventory.HoveredSlot.Item);
                        PlayerInventory.HoveredSlot.RemoveItemFromSlot();
                        MonsterUpForRepair.MonsterInitOverride();
                        UpdateStatPreview(MonsterUpForRepair, true, true);
                        return;
                    }

                    else
                    {
                        ClearPentagramOfAllParts(true);
                        ClearHighlights();
                        MonsterUpForRepair = null;
                        RaiseDestroyButtonText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Lab_RiaseButton").Value;
                    }
                }

                // The part is placed at a random point spaced from the existing pentagram slots.
                // The preview is rebuilt before the part is removed from its loose slot.
                if (PentagramInventory.AllInventorySlots.Count < TotalPartsForZombies)
                {
                    GameObject Slot1 = PentagramInventory.CreateInventorySlotAtLocation(GetRandomLocationInPentagram());
                    TryToAddItemToAnyOpenInventorySlot(PentagramInventory, PlayerInventory.HoveredSlot.Item);
                    MasterAudio.PlaySoundAndForget("PartSquish1");
                    Instantiate(PartDropFX, Camera.main.ScreenToWorldPoint(Slot1.transform.position), Quaternion.identity);

                    PreviewMonster.MonsterBody = CreateBodyFromParts();

                    PreviewMonster.MonsterInitOverride();

                    UpdateStatPreview(PreviewMonster, false, false);

                    PlayerInventory.HoveredSlot.RemoveItemFromSlot();
                }
            }

            // Right-clicking a pentagram part returns it to the first empty loose slot. This only
            // happens when building a new zombie.
            if (GetInventoryUnderMouse() == PentagramInventory && PentagramInventory.HoveredSlot != null && PentagramInventory.HoveredSlot.Item != null)
            {
                if (MonsterUpForRepair == null)
                {
                    TryToAddItemToAnyOpenInventorySlot(PlayerInventory, PentagramInventory.HoveredSlot.Item);
                    MasterAudio.PlaySoundAndForget("PartSplat1");
                    PentagramInventory.HoveredSlot.RemoveItemFromSlot();
                    Instantiate(PartDropFX, Camera.main.ScreenToWorldPoint(PentagramInventory.HoveredSlot.transform.position), Quaternion.identity);
                    // The slot is taken out of AllInventorySlots at once, because Destroy takes
                    // effect only at the end of the frame. CreateBodyFromParts and the slot counts
                    // read this list straight after.
                    PentagramInventory.AllInventorySlots.Remove(PentagramInventory.HoveredSlot.gameObject);
                    Destroy(PentagramInventory.HoveredSlot.gameObject);

                    PreviewMonster.MonsterBody = CreateBodyFromParts();

                    PreviewMonster.MonsterInitOverride();

                    UpdateStatPreview(PreviewMonster, false, false);
                }
            }
        }
    }

    /// <summary>
    /// The item goes into the first empty slot. If every slot is full, nothing happens. No caller
    /// uses the return value.
    /// </summary>
    bool TryToAddItemToAnyOpenInventorySlot(Inventory ThisInventory, IItem ThisItem)
    {
        GameObject Slot = GetNextOpenSlotInInventory(ThisInventory);

        if (Slot != null)
        {
            Slot.GetComponent<InventorySlot>().AddItemToSlot(ThisItem);
        }

        return false;
    }

    GameObject GetNextOpenSlotInInventory(Inventory ThisInventory)
    {
        // This returns the first slot whose InventorySlot has no item, or null when every slot is
        // filled or the list is empty.
        return ThisInventory.AllInventorySlots.FirstOrDefault(slot => slot.GetComponent<InventorySlot>().Item == null);
    }

    /// <summary>
    /// The loose parts grid is rebuilt from the Part items in player data. Parts whose ItemID
    /// matches a part on the pentagram are skipped, because those stay in player data until the
    /// zombie is raised.
    /// </summary>
    void LoadAllPlayerInventoryFromDataManager()
    {
        PlayerInventory.RemoveAllInventoryItems();

        foreach (var item in DataManager.Instance.PlayerData.PlayerInventoryItems.Where(x => x is Part))
        {
            if (!PentagramInventory.AllInventorySlots.Any(x => x.GetComponent<InventorySlot>().Item.ItemID == item.ItemID))
            {
                PlayerInventory.AddItemToInventory(item);
            }
        }
    }

    /// <summary>
    /// This makes up to 10 attempts to find a random screen point inside the pentagram rectangle at
    /// least 100 units from every existing slot. If all 10 attempts fail, the last point tried is
    /// returned anyway.
    /// </summary>
    Vector2 GetRandomLocationInPentagram()
    {
        Vector2 randomLocation = new Vector2(0, 0);

        int maxAttempts = 10;

        float minDistance = 100;

        for (int i = 0; i < maxAttempts; i++)
        {
            Vector3[] worldCorners = new Vector3[4];

            PentagramInventory.gameObject.GetComponent<RectTransform>().GetWorldCorners(worldCorners);

            var bottomLeft = RectTransformUtility.WorldToScreenPoint(null, worldCorners[0]);
            // Corners 0 and 2 are the rectangle's bottom-left and top-right. A null camera maps
            // world to screen as on an overlay canvas.
            var topRight = RectTransformUtility.WorldToScreenPoint(null, worldCorners[2]);

            float randomX = Random.Range(bottomLeft.x, topRight.x);
            float randomY = Random.Range(bottomLeft.y, topRight.y);

            randomLocation = new Vector2(randomX, randomY);

            bool locationIsValid = true;

            foreach (var slot in PentagramInventory.AllInventorySlots)
            {
                // A slot's world position is compared with a screen point. The two agree when the
                // canvas renders as an overlay.
                Vector2 slotPosition = slot.transform.position;

                if (Vector2.Distance(randomLocation, slotPosition) < minDistance)
                {
                    Debug.Log("TOO CLOSE!");

                    locationIsValid = false;
                    break;
                }
            }

            if (locationIsValid)
            {
                break;
            }
        }

        return randomLocation;
    }

    Inventory GetInventoryUnderMouse()
    {
        // The first inventory in allInventories with a hovered slot is returned. Null means the
        // pointer is over none of them.
        foreach (Inventory inventory in allInventories)
        {
            if (inventory.HoveredSlot != null)
            {
                return inventory;
            }
        }
        return null;
    }

    /// <summary>
    /// This collects the items in the loose parts grid, in slot order, and casts each one to Part.
    /// </summary>
    List<Part> GetPartsFromInventorySlots()
    {
        List<Part> Parts = new List<Part>();

        foreach (GameObject inventoryslot in PlayerInventory.AllInventorySlots)
        {
            InventorySlot Slot = inventoryslot.GetComponent<InventorySlot>();
            if (Slot.Item != null)
            {
                Parts.Add((Part)(Slot.Item));
            }
        }
        return Parts;
    }

    /// <summary>
    /// Parts are ordered by the chosen stat from highest to lowest, with ties broken by item cost
    /// from highest to lowest. For example, with Strength 7, Strength 5 costing 20 and Strength 5
    /// costing 10, the order is 7, then 5/20, then 5/10. An unknown stat logs an error and refills
    /// the grid in its old order.
    /// </summary>
    public void SortInventoryPartsByStat(AttributeStat thisStat)
    {
        List<Part> Parts = GetPartsFromInventorySlots();

        PlayerInventory.RemoveAllInventoryItems();

        switch (thisStat)
        {
            case AttributeStat.Strength:
                Parts = Parts.OrderByDescending(part => part.TotalAttributeStats.Strength).ThenByDescending(part => part.GetItemCost()).ToList();
                break;
            case AttributeStat.Constitution:
                Parts = Parts.OrderByDescending(part => part.TotalAttributeStats.Constitution).ThenByDescending(part => part.GetItemCost()).ToList();
                break;
            case AttributeStat.Dexterity:
                Parts = Parts.OrderByDescending(part => part.TotalAttributeStats.Dexterity).ThenByDescending(part => part.GetItemCost()).ToList();
                break;
            case AttributeStat.Endurance:
                Parts = Parts.OrderByDescending(part => part.TotalAttributeStats.Endurance).ThenByDescending(part => part.GetItemCost()).ToList();
                break;
            case AttributeStat.Luck:
                Parts = Parts.OrderByDescending(part => part.TotalAttributeStats.Luck).ThenByDescending(part => part.GetItemCost()).ToList();
                break;

            default:
                Debug.LogError("Unknown stat type");
                break;
        }

        foreach (var part in Parts)
        {
            PlayerInventory.AddItemToInventory(part);
        }
    }

    /// <summary>
    /// The roster list is rebuilt from player data. The old entries are destroyed only at the end
    /// of the frame, so for that frame they sit alongside the new ones under RosterContent.
    /// </summary>
    public void LoadAllMonstersIntoRoaster()
    {
        foreach (Transform child in RosterContent.transform)
        {
            Destroy(child.gameObject);
        }

        foreach (var Monster in DataManager.Instance.PlayerData.AllAnimatedMosters)
        {
            GameObject Zombie = Instantiate(RosterPrefab);
            Zombie.transform.SetParent(RosterContent.transform, false);
            Zombie.GetComponent<ZombieRosterItem>().InitRoster(Monster, false);
        }
    }

    void ClearPentagramOfAllParts(bool ReturnPartsToPartsTab)
    {
        // The loop runs backwards, from the last slot to the first. Each slot's item can be sent
        // back to the parts grid before the slot is destroyed. The list itself is cleared
        // afterwards.
        for (int i = PentagramInventory.AllInventorySlots.Count - 1; i >= 0; i--)
        {
            if (ReturnPartsToPartsTab == true)
            {
                PlayerInventory.AddItemToInventory(PentagramInventory.AllInventorySlots[i].GetComponent<InventorySlot>().Item);
            }
            Destroy(PentagramInventory.AllInventorySlots[i]);
        }

        PentagramInventory.AllInventorySlots.Clear();
    }

    /// <summary>
    /// Any parts already on the pentagram are returned to the parts grid before the zombie is
    /// chosen for repair. The preview is reset and the button is relabelled for breaking apart.
    /// </summary>
    public void PutMonsterUpForRepair(Monster ThisMonster)
    {
        ClearPentagramOfAllParts(true);

        MonsterUpForRepair = ThisMonster;

        PreviewMonster = new Monster(new Body());

        RaiseDestroyButtonText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Lab_BreakApart").Value;

        UpdateStatPreview(ThisMonster, true, false);
    }

    /// <summary>
    /// Passing null hides both cards. Otherwise the card is filled from the given monster.
    /// ShowParts and OnlyUpdateStats are passed on to the card unchanged. The part tooltip is found
    /// by name on every call.
    /// </summary>
    public void UpdateStatPreview(Monster ThisMonster = null, bool ShowParts = false, bool OnlyUpdateStats = false)
    {
        Debug.Log("trying to update stat preview!");

        if (ThisMonster == null)
        {
            WorkshopMonsterCard.gameObject.SetActive(false);
            MonsterCardMain.gameObject.SetActive(false);
            return;
        }

        WorkshopMonsterCard.gameObject.SetActive(true);
        MonsterCardMain.gameObject.SetActive(true);

        WorkshopMonsterCard.UpdateCardWithThisMonster(ThisMonster, ShowParts, OnlyUpdateStats);
        GameObject.Find("PartTooltip").GetComponent<PartToolTip>().ToolTip.SetActive(false);
    }

    /// <summary>
    /// This turns off each roster entry's highlight and selected flag.
    /// </summary>
    public void ClearHighlights()
    {
        foreach (Transform child in RosterContent.transform)
        {
            Component Zombie = child;
            Zombie.gameObject.GetComponent<ZombieRosterItem>().Highight.SetActive(false);
            Zombie.gameObject.GetComponent<ZombieRosterItem>().WasSelected = false;

        }
    }

    /// <summary>
    /// The button handler matches the hotkeys. It raises a new zombie when none is under repair,
    /// and otherwise breaks down the repair zombie after the same inventory space check.
    /// </summary>
    public void RaiseOrBreakZombie()
    {
        if (MonsterUpForRepair == null)
        {
            AnimateMonster();
        }

        else
        {
            int totalParts = MonsterUpForRepair.MonsterBody.BodyParts.Count;
            int totalPlayerInventoryParts = DataManager.Instance.PlayerData.PlayerInventoryItems.Where(x => x is Part).Count();

            if (totalParts + totalPlayerInventoryParts > DataManager.Instance.PlayerData.MaxPlayerInventorySize)
            {
                InventorySpaceWarning.SetActive(true);
                return;
            }

            BreakDownMonster();

            RaiseDestroyButtonText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Lab_RiaseButton").Value;
        }
    }

    void ZombieLimitWarning()
    {
        MaxZombieWarning.SetActive(true);
    }

    void MinPartsLimitWarning()
    {
        MinPartsWarning.SetActive(true);
    }

    /// <summary>
    /// A new zombie is refused when the roster is full, when any pentagram slot is empty, or when
    /// there are fewer than 4 parts. Otherwise it gets the pentagram body and whatever sits in the
    /// card's first weapon and armor slots. Those items, and the parts, leave player data only now.
    /// </summary>
    public void AnimateMonster()
    {
        Debug.Log("attempting to animate!");

        if (DataManager.Instance.PlayerData.AllAnimatedMosters.Count >= DataManager.Instance.GetTotalZombiesPlayerCanControl())
        {
            Debug.LogError("Already at max zombies!");
            ZombieLimitWarning();
            return;
        }

        foreach (GameObject InventorySlot in PentagramInventory.AllInventorySlots)
        {
            if (InventorySlot.GetComponent<InventorySlot>().Item == null)
            {
                Debug.LogError("A piece is null!");

                return;
            }
        }

        if (PentagramInventory.AllInventorySlots.Count < 4)
        {
            MinPartsLimitWarning();
            Debug.LogError("A piece is missing, need at least 4!");
            return;
        }

        Monster Zombie = new Monster(CreateBodyFromParts());

        // Only the first slot of each equipment inventory is read.
        if ((IWeapon)WorkshopMonsterCard.WeaponInventory.AllInventorySlots[0].GetComponent<InventorySlot>().Item != null)
        {
            Zombie.HeldWeapon = (IWeapon)WorkshopMonsterCard.WeaponInventory.AllInventorySlots[0].GetComponent<InventorySlot>().Item;
            DataManager.Instance.RemoveItemFromPlayerInventory(Zombie.HeldWeapon);
        }

        if ((IArmor)WorkshopMonsterCard.ArmorInventory.AllInventorySlots[0].GetComponent<InventorySlot>().Item != null)
        {
            Zombie.HeldArmor = (IArmor)WorkshopMonsterCard.ArmorInventory.AllInventorySlots[0].GetComponent<InventorySlot>().Item;
            DataManager.Instance.RemoveItemFromPlayerInventory(Zombie.HeldArmor);
        }

        // A typed name is used if there is one. Otherwise a random entry is taken from the game's
        // name list. Random.Range with int arguments excludes the maximum, so the index stays
        // within the list.
        if (WorkshopMonsterCard.NameField.text != string.Empty)
        {
            Zombie.MonsterName = WorkshopMonsterCard.NameField.text;
        }
        else
        {
            Zombie.MonsterName = DataManager.Instance.GameData.ZombieNames[Random.Range(0, DataManager.Instance.GameData.ZombieNames.Count)];
        }

        DataManager.Instance.AddMonsterToPlayerRoster(Zombie);

        // The GUI is given the number of roster zombies not yet used this turn.
        GUIController.Instance.UpdateZombiesAvailableGUI(DataManager.Instance.PlayerData.AllAnimatedMosters.Where(x => !x.HasBeenUsedThisTurn).Count());

        foreach (GameObject InventorySlot in PentagramInventory.AllInventorySlots)
        {
            DataManager.Instance.RemoveItemFromPlayerInventory(InventorySlot.GetComponent<InventorySlot>().Item);
        }

        PreviewMonster = new Monster(new Body());
        WorkshopMonsterCard.NameField.text = string.Empty;
        // Passing false keeps the parts out of the loose grid, since they now belong to the raised
        // zombie.
        ClearPentagramOfAllParts(false);

        LoadAllMonstersIntoRoaster();
        UpdateStatPreview(null, false, false);

        MasterAudio.PlaySoundAndForget("ZombieMoan1");
    }

    /// <summary>
    /// The body's part order follows the pentagram slot order. Each slot item is cast to Part.
    /// </summary>
    Body CreateBodyFromParts()
    {
        List<Part> BodyParts = new List<Part>();

        foreach (var inventoryslot in PentagramInventory.AllInventorySlots)
        {
            BodyParts.Add((Part)inventoryslot.GetComponent<InventorySlot>().Item);
        }

        return new Body(BodyParts);
    }

    /// <summary>
    /// Renaming a repair zombie refreshes the roster so the new name shows. For a new zombie only
    /// the preview's name changes. AnimateMonster reads the name field's text instead.
    /// </summary>
    public void ChangeZombieName(string name)
    {
        if (MonsterUpForRepair != null)
        {
            MonsterUpForRepair.MonsterName = name;
            LoadAllMonstersIntoRoaster();
            return;
        }
        PreviewMonster.MonsterName = name;
    }

    /// <summary>
    /// Parts, weapon and armor go back to both player data and their grids. The zombie is then
    /// removed from the roster and the lab returns to building a new zombie. Nothing happens when
    /// no zombie is under repair. The inventory space check is left to the callers.
    /// </summary>
    public void BreakDownMonster()
    {
        if (MonsterUpForRepair != null)
        {
            foreach (var item in MonsterUpForRepair.MonsterBody.BodyParts)
            {
                DataManager.Instance.AddItemToPlayerInventory(item);
                PlayerInventory.AddItemToInventory(item);
            }

            if (MonsterUpForRepair.HeldWeapon != null)
            {
                DataManager.Instance.AddItemToPlayerInventory(MonsterUpForRepair.HeldWeapon);
                ItemInventory.AddItemToInventory(MonsterUpForRepair.HeldWeapon);
            }

            if (MonsterUpForRepair.HeldArmor != null)
            {
                DataManager.Instance.AddItemToPlayerInventory(MonsterUpForRepair.HeldArmor);
                ItemInventory.AddItemToInventory(MonsterUpForRepair.HeldArmor);
            }

            DataManager.Instance.RemoveMonsterFromPlayerRoster(MonsterUpForRepair);

            LoadAllMonstersIntoRoaster();

            GUIController.Instance.RefreshToolbarGUI();

            ClearPentagramOfAllParts(false);

            MonsterUpForRepair = null;

            PreviewMonster = new Monster(new Body());

            UpdateStatPreview(null, false, false);

            MasterAudio.PlaySoundAndForget("BreakApart");
        }
    }
}
