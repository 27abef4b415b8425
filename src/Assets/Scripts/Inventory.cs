/*
 * Builds a grid of slot objects inside this object's RectTransform and drives placing, selecting
 * and dragging items between them. CreateInventorySlots fits as many BaseObjectSizeInPixels
 * squares as the rect allows, centres the grid and records each slot's resting position for
 * StartWaveMotion. Slots report pointer-down and hover back through InventorySlotSelected and
 * HoveredSlot. When AllowInventoryManagemenet is set, selecting lifts the item into SelectedItem
 * and shows a ghost image. LateUpdate then drops it on release: into an empty hovered slot, by
 * swapping with a filled one, or back into its origin. Slots must be created before
 * AddItemToInventory can find any.
 */
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;
using Newtonsoft.Json;
using System.Linq;
using UnityEngine.Rendering;

public class Inventory : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Vector2 InventoryPixelDimension;
    public int BaseObjectSizeInPixels = 32;
    /// <summary>
    /// Column and row counts of the grid, whole numbers stored as floats and set by
    /// CalculateBestInventorySize.
    /// </summary>
    public float InventoryItemWidth;
    public float InventoryItemHeight;

    public GameObject InventorySlotPrefab;

    public List<GameObject> AllInventorySlots = new List<GameObject>();

    public GameObject InventoryItem;

    public bool MouseIsWithinThisInventory = false;

    /// <summary>
    /// Total time of one up-and-down bounce in StartWaveMotion; each half takes duration * 0.5.
    /// </summary>
    [SerializeField] private float duration = 0.2f;
    [SerializeField] private float height = 5f;

    public InventorySlot SelectedSlot;
    public InventorySlot HoveredSlot;

    /// <summary>
    /// The item lifted from SelectedSlot; with management enabled it sits in no slot until the
    /// mouse is released.
    /// </summary>
    [SerializeReference] public IItem SelectedItem;
    public Image SelectedSlotGhost;

    /// <summary>
    /// Gates the drag-and-drop path in both InventorySlotSelected and LateUpdate; when false,
    /// selecting only records the slot and item.
    /// </summary>
    public bool AllowInventoryManagemenet = false;



    void Start()
    {
    }

    /// <summary>
    /// Example: a 200x100 rect with 32-pixel slots gives floor(6.25)=6 columns and floor(3.125)=3
    /// rows.
    /// </summary>
    void CalculateBestInventorySize()
    {
        //get the dimension of the inventory rect
        InventoryPixelDimension = new Vector2(gameObject.GetComponent<RectTransform>().rect.width, gameObject.GetComponent<RectTransform>().rect.height);
        InventoryItemWidth = Mathf.Floor(InventoryPixelDimension.x / BaseObjectSizeInPixels);
        InventoryItemHeight = Mathf.Floor(InventoryPixelDimension.y / BaseObjectSizeInPixels);
    }

    public void CreateInventorySlots()
    {
        // Old slots are removed first so repeated calls don't stack grids or leave stale entries
        // in AllInventorySlots.
        DestroyInventory();

        CalculateBestInventorySize();

        RectTransform rect = GetComponent<RectTransform>();
        float postHalfWidth = rect.rect.width / 2;
        float postHalfHeight = rect.rect.height / 2;
        
        float leftalignedWidth = InventoryItemWidth * BaseObjectSizeInPixels;
        float leftalignedHeight = InventoryItemHeight * BaseObjectSizeInPixels;

        // Centres the grid and offsets by half a slot so positions are slot centres. For 200x100
        // and 6x3 slots: left = -100 + 4 + 16 = -80, top = 50 - 2 - 16 = 32, so columns run -80 to
        // 80 and rows 32, 0, -32.
        float startingLeft = -postHalfWidth + (((postHalfWidth * 2) - leftalignedWidth) / 2) + BaseObjectSizeInPixels / 2f;
        float startingTop = postHalfHeight - (((postHalfHeight * 2) - leftalignedHeight) / 2) - BaseObjectSizeInPixels / 2f;

        for (int i = 0; i < InventoryItemHeight; i++)
        {
            
            for (int j = 0; j < InventoryItemWidth; j++)
            {
                GameObject NewInventorySlot = Instantiate(InventorySlotPrefab);
                RectTransform NewObjectRect = NewInventorySlot.GetComponent<RectTransform>();
                NewObjectRect.SetParent(gameObject.transform, false);

                float slotX = startingLeft + (j * BaseObjectSizeInPixels);
                float slotY = startingTop - (i * BaseObjectSizeInPixels);

                NewObjectRect.anchoredPosition = new Vector2(slotX, slotY);
                // Recorded after positioning because the slot's own Awake captured its
                // pre-placement position; StartWaveMotion returns slots to this value.
                NewInventorySlot.GetComponent<InventorySlot>().StartingPos = NewObjectRect.localPosition;
                NewInventorySlot.GetComponent<InventorySlot>().ParentInventory = this;

                AllInventorySlots.Add(NewInventorySlot);
            }
        }
    }

    public GameObject CreateInventorySlotAtLocation(Vector2 Location)
    {
        GameObject NewInventorySlot = GameObject.Instantiate(InventorySlotPrefab);
        NewInventorySlot.transform.SetParent(gameObject.transform, false);
        // Location is applied as a world position; the local equivalent is then recorded as the
        // resting position.
        NewInventorySlot.transform.position = Location;
        NewInventorySlot.GetComponent<InventorySlot>().StartingPos = NewInventorySlot.transform.localPosition;
        NewInventorySlot.GetComponent<InventorySlot>().ParentInventory = this;

        AllInventorySlots.Add(NewInventorySlot);

        return NewInventorySlot;
    }

    public void StartWaveMotion()
    {
        foreach (GameObject thisslot in AllInventorySlots)
        {
            // Finishing any running tween first snaps each slot back to rest, so repeated calls
            // don't drift upward from a mid-bounce height.
            thisslot.transform.DOComplete(true);

            if (thisslot.GetComponent<InventorySlot>().Item != null)
            {
                Debug.Log("MOVING!");

                // Each filled slot rises by height over half the duration, then its completion
                // callback eases it back to StartingPos.y; with defaults that is 5 units up in
                // 0.1s and down in 0.1s.
                thisslot.transform.DOLocalMoveY(thisslot.GetComponent<InventorySlot>().StartingPos.y + height,
                duration * .5f).SetEase(Ease.InOutSine).OnComplete(() =>{                thisslot.transform.DOLocalMoveY(thisslot.GetComponent<InventorySlot>().StartingPos.y, 
                    duration * .5f).SetEase(Ease.InOutSine);
                });
            }
        }
    }

    public GameObject AddItemToInventory(IItem ThisItem)
    {
        // Returns null early when every slot is active and holds an item.
        if (AllInventorySlots.Where(x => x.GetComponent<InventorySlot>().Item != null && x.gameObject.activeSelf ).Count() == AllInventorySlots.Count)
        {
            Debug.Log("--ALL INVENTORY SLOTS ARE FULL--");
            return null;
        }

        // Fills the first empty slot in list order, which for grids from CreateInventorySlots is
        // row by row from the top-left; returns that slot, or null if none is empty.
        foreach (GameObject slot in AllInventorySlots)
        {
            if (slot.GetComponent<InventorySlot>().Item == null)
            {
                slot.GetComponent<InventorySlot>().AddItemToSlot(ThisItem);
                return slot;
            }
        }
        return null;
    }

    public void RemoveAllInventoryItems()
    {
        foreach(GameObject slot in AllInventorySlots)
        {
            slot.GetComponent<InventorySlot>().RemoveItemFromSlot();
        }
    }

    public void InventorySlotSelected(InventorySlot ThisSlot)
    {
        // Clicks on empty slots are ignored, leaving any previous selection untouched.
        if(ThisSlot.Item != null)
        {
            SelectedSlot = ThisSlot;
            SelectedItem = ThisSlot.Item;

            if (AllowInventoryManagemenet)
            {
                // The item leaves the slot at once and lives only in SelectedItem while dragged,
                // so dropping it back on this same slot takes the empty-slot placement path.
                SelectedSlot.RemoveItemFromSlot();
                SelectedSlotGhost.enabled = true;
                SelectedSlotGhost.sprite = ((Part)SelectedItem).Icon;
            }
        }
    }

    public void DestroyInventory()
    {
        for (int i = 0; i < AllInventorySlots.Count; i++)
        {
            // DestroyImmediate removes the slots within this call, before CreateInventorySlots
            // instantiates replacements.
            DestroyImmediate(AllInventorySlots[i]);
        }

        AllInventorySlots.Clear();
    }
    void DisplayTooltipForItem()
    {

    }

    private void LateUpdate()
    {
        if (AllowInventoryManagemenet)
        {
            // Done in LateUpdate so the ghost follows the mouse after this frame's other updates.
            if (SelectedSlotGhost.enabled && Input.GetMouseButton(0))
            {
                SelectedSlotGhost.transform.position = Input.mousePosition;
            }

            if (SelectedSlotGhost.enabled && Input.GetMouseButtonUp(0))
            {
                // The ghost is hidden before deciding where the item lands, so every release path
                // ends the drag visually.
                SelectedSlotGhost.sprite = null;
                SelectedSlotGhost.enabled = false;
                if (MouseIsWithinThisInventory == true && HoveredSlot != null)
                {
                    if (HoveredSlot.Item == null)
                    {
                        Debug.Log("Place Items");
                        HoveredSlot.AddItemToSlot((Part)SelectedItem);
                    }

                    else
                    {
                        Debug.Log("Swap Items");
                        // Swap: the origin slot, emptied when the drag began, receives the hovered
                        // item; the hovered slot is cleared and takes the dragged one.
                        SelectedSlot.AddItemToSlot((Part)HoveredSlot.Item);
                        HoveredSlot.RemoveItemFromSlot();
                        HoveredSlot.AddItemToSlot((Part)SelectedItem);
                    }

                    SelectedSlot = null;
                    SelectedItem = null;
                    return;
                }

                // Release outside this inventory or over no slot puts the item back into the slot
                // it came from.
                if (SelectedSlot != null)
                {
                    SelectedSlot.AddItemToSlot((Part)SelectedItem);
                }
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        MouseIsWithinThisInventory = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Exit is also reported while the pointer is still over a child, such as a slot, so the
        // flag is cleared only on leaving the whole hierarchy.
        if (!eventData.fullyExited) { return; }
        MouseIsWithinThisInventory = false;
    }

    /// <summary>
    /// Counts filled slots, including inactive ones.
    /// </summary>
    public int GetTotalItemsInInventory()
    {
        int TotalItems = 0;
        foreach (GameObject slot in AllInventorySlots)
        {
            if (slot.GetComponent<InventorySlot>().Item != null)
            {
                TotalItems += 1;
            }
        }

        return TotalItems;
    }
}
