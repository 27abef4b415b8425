/*
 * Represents one cell holding at most one IItem, showing its icon, a rarity highlight for items of
 * exact type Part, and a hover highlight with tooltip. Awake caches the empty-slot sprite and
 * colours so RemoveItemFromSlot can restore them. Pointer-down and hover are forwarded to
 * ParentInventory, which runs the drag logic.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;
using Newtonsoft.Json;
using UnityEngine.Rendering;

public class InventorySlot : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeReference] public IItem Item;
    public Image ItemImageObject;
    public Inventory ParentInventory;
    public Image highlightImage;
    public Image RarityHighlight;
    public Color BaseColor;
    public Color BaseItemColor;
    public bool IsDisabled;

    public Sprite BaseImage;

    public Vector2 StartingPos;

    

    private void Awake()
    {
        // The hover highlight starts transparent and hidden; OnPointerEnter shows it only for
        // filled slots.
        highlightImage.color = new Color(highlightImage.color.r, highlightImage.color.g, highlightImage.color.b, 0);
        highlightImage.gameObject.SetActive(false);
        BaseImage = GetComponent<Image>().sprite;
        BaseColor = GetComponent<Image>().color;
        BaseItemColor = ItemImageObject.color;
        StartingPos = transform.localPosition;
    }

    public void AddItemToSlot(IItem ThisItem)
    {
        Item = ThisItem;

        ItemImageObject.gameObject.SetActive(true);
        // ThisItem must be non-null, since its icon is read here.
        ItemImageObject.sprite = ThisItem.GetItemIcon();
        ItemImageObject.enabled = true;

       
        // An exact type match, so subclasses of Part skip the rarity recolouring.
        if (Item.GetType() == typeof(Part))
        {
            SetSlotColorForItem();
        }


        if (ThisItem is Worker)
        {
            ((Worker)ThisItem).InThisSlot = gameObject;
        }
    }

    
    /// <summary>
    /// Disabled slots fade to 30% opacity; a Part's rarity highlight is made transparent unless
    /// RarityColors is true. Enabling sets full white and restores the rarity colour.
    /// </summary>
    public void DisableThisSlot(bool DisableState, bool RarityColors = false)
    {
        IsDisabled = DisableState;

        if (DisableState)
        {
            GetComponent<Image>().color = new Color(1, 1, 1, 0.3f);
            if (Item != null && Item.GetType() == typeof(Part) && !RarityColors) { RarityHighlight.color = new Color(1, 1, 1, 0); return; }
        }
        else
        {
            GetComponent<Image>().color = new Color(1, 1, 1, 1);
            if (Item != null && Item.GetType() == typeof(Part))
            {
                RarityHighlight.color = GameManager.Instance.GetColorForRarity(Item.GetRarity());
            }
        }
    }
    private void SetSlotColorForItem()
    {
        GetComponent<Image>().color = BaseColor;
        RarityHighlight.gameObject.SetActive(false);

        if (Item == null)
        {
            ItemImageObject.enabled = false;
            return;
        }


        ItemImageObject.enabled = true;


        // Common items get no rarity highlight; other rarities show it in the colour from
        // GameManager.
        if (Item.GetRarity() != Rarity.Common)
        {
            RarityHighlight.gameObject.SetActive(true);
            RarityHighlight.color = GameManager.Instance.GetColorForRarity(Item.GetRarity());
        }
    }
    
    public void RemoveItemFromSlot()
    {
        Item = null;
        // Ends disabled anyway, because SetSlotColorForItem hides the icon once Item is null.
        ItemImageObject.enabled = true;
        RarityHighlight.gameObject.SetActive(false);
        ItemImageObject.sprite = BaseImage;
        ItemImageObject.color = BaseItemColor;
        SetSlotColorForItem();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Restricts selection to the left mouse button.
        if (Input.GetMouseButtonDown(0))
        {
            ParentInventory.InventorySlotSelected(this);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (Item != null)
        {
            Item.DisplayTooltip();
            
            highlightImage.color = new Color(highlightImage.color.r, highlightImage.color.g, highlightImage.color.b, 1);
            highlightImage.gameObject.SetActive(true);
        }

        // Set even for empty slots so a dragged item can be dropped onto one.
        ParentInventory.HoveredSlot = this;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        highlightImage.color = new Color(highlightImage.color.r, highlightImage.color.g, highlightImage.color.b, 0);
        highlightImage.gameObject.SetActive(false);

        if (Item != null)
        {
            Item.ClearTooltip();
        }

        if (ParentInventory != null)
        {
            // Cleared only if still pointing here, so a neighbour entered before this exit fires
            // stays hovered.
            if (ParentInventory.HoveredSlot == this)
            {
                ParentInventory.HoveredSlot = null;
            }
        }
    }
}
