/*
 * Shows a relic tooltip at the mouse. InitRelicToolTip fills the text, forces the layout so the
 * background fits that text, then calls NewNew_PositionTooltip to clamp the background inside the
 * canvas. Positioning reads the rect size, so it must run after the rebuild. New_PositionTooltip
 * clamps against the scaler's reference resolution instead.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Localization.Settings;

public class RelicToolTip_New : MonoBehaviour
{
    public TextMeshProUGUI RelicNameText;
    public TextMeshProUGUI RelicDescriptionText;
    public TextMeshProUGUI FlavorText;
    public Image background;

    private const float MaxWidth = 120f;

    private bool isTooltipTextSet = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void InitRelicToolTip(Relic ThisRelic)
    {
        background.gameObject.SetActive(true);

        background.gameObject.transform.position = Input.mousePosition;

        // The relic's name and description serve as keys into the localization table.
        // GetFlavorText already returns a localized value and is shown as is.
        RelicNameText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(ThisRelic.GetRelicName()).Value;
        RelicDescriptionText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(ThisRelic.GetRelicDescription()).Value;

        // An empty flavor string hides the flavor line.
        if (ThisRelic.GetFlavorText() != "")
        {
            FlavorText.text = ThisRelic.GetFlavorText();
            FlavorText.gameObject.SetActive(true);
        }
        else
        {
            FlavorText.gameObject.SetActive(false);
        }

        //Forces layout and resizes the background image 
        //very slow, execute this only onece!
        LayoutRebuilder.ForceRebuildLayoutImmediate(background.rectTransform);
        // Flushes pending canvas updates, so the rect size read during positioning matches the new
        // text.
        Canvas.ForceUpdateCanvases();


        //very slow, execute this only onece!
        background.gameObject.SetActive(false);
        background.gameObject.SetActive(true);
        NewNew_PositionTooltip(background.rectTransform);
    }

    /// <summary>
    /// Treats anchoredPosition as the tooltip's bottom-left corner and clamps it so the rect stays
    /// 10 units inside the canvas. Only the final position is written back.
    /// </summary>
    public void NewNew_PositionTooltip(RectTransform tooltip)
    {
        // Force layout and update the tooltip size
        LayoutRebuilder.ForceRebuildLayoutImmediate(tooltip);

        // Get the tooltip's current anchored position and size
        Vector2 anchoredPosition = tooltip.anchoredPosition;
        Vector2 size = tooltip.rect.size;

        // Calculate the bottom-left and top-right corners of the tooltip
        Vector2 bottomLeft = anchoredPosition;
        Vector2 topRight = anchoredPosition + size;

        Canvas canvas = tooltip.GetComponentInParent<Canvas>();
        CanvasScaler scaler = tooltip.GetComponentInParent<CanvasScaler>();
        float Margin = 10f;
        Vector2 CanvasSize = canvas.GetComponent<RectTransform>().sizeDelta;

        float FinalAnchoredPosX = bottomLeft.x;
        float FinalAnchoredPosY = bottomLeft.y;
        // The right bound leaves out half of the canvas width that exceeds the reference width.
        // Example: a canvas 2000 wide with a 1920 reference gives an XOffset of 40. A tooltip 300
        // wide at x 1800 ends at 2100, past 1950, and moves to 1650.
        float XOffset = (CanvasSize.x - scaler.referenceResolution.x) / 2;
        Debug.Log(CanvasSize + "  " + anchoredPosition);

        // Check if the left edge of the tooltip is off the screen
        if (FinalAnchoredPosX < Margin)
        {
            FinalAnchoredPosX = Margin;
        }
        Debug.Log(XOffset + " + " + FinalAnchoredPosX + " + " + size.x + " vs " + (XOffset + scaler.referenceResolution.x - Margin));
        //Right adjust
        if (FinalAnchoredPosX + size.x > CanvasSize.x - XOffset - Margin)
        {
            Debug.Log("adjust from right");
            FinalAnchoredPosX = CanvasSize.x - size.x - Margin - XOffset;
        }

        if (FinalAnchoredPosY + size.y > CanvasSize.y - Margin)
        {
            FinalAnchoredPosY = CanvasSize.y - size.y - Margin;
        }
        // This check runs after the top clamp, so for a tooltip taller than the canvas the bottom
        // margin wins.
        if (FinalAnchoredPosY < Margin)
        {
            FinalAnchoredPosY = Margin;
        }

        // Set the adjusted anchored position to the tooltip
        tooltip.anchoredPosition = new Vector2(FinalAnchoredPosX, FinalAnchoredPosY);
    }

    /// <summary>
    /// Writes anchoredPosition after each check, so later checks see the earlier changes.
    /// </summary>
    public void New_PositionTooltip(RectTransform tooltip)
    {
        // Force layout and update the tooltip size
        LayoutRebuilder.ForceRebuildLayoutImmediate(tooltip);

        // Get the tooltip's current anchored position and size
        Vector2 anchoredPosition = tooltip.anchoredPosition;
        Vector2 size = tooltip.rect.size;

        CanvasScaler scaler = tooltip.GetComponentInParent<CanvasScaler>();

        float Margin = 10f;
        if(tooltip.anchoredPosition.x < Margin)
        {
            tooltip.anchoredPosition = new Vector2(Margin, tooltip.anchoredPosition.y);
        }

        // Screen.height * (reference.y / Screen.height) reduces to the reference height. With a
        // 1080 reference and a tooltip 200 tall, the limit is 1080 - 10 - 200 = 870.
        if(tooltip.anchoredPosition.y + size.y + Margin > Screen.height * (scaler.referenceResolution.y / Screen.height))
        {
            tooltip.anchoredPosition = new Vector2(tooltip.anchoredPosition.x, (Screen.height * (scaler.referenceResolution.y / Screen.height)) - Margin - size.y);
        }

        if (tooltip.anchoredPosition.x + size.x + Margin > Screen.width * (scaler.referenceResolution.x / Screen.width))
        {
            tooltip.anchoredPosition = new Vector2((Screen.width * (scaler.referenceResolution.x / Screen.width) - size.x - Margin), tooltip.anchoredPosition.y);
        }

        Debug.Log("Bot Adjust: " + (tooltip.anchoredPosition.y - tooltip.sizeDelta.y - Margin).ToString() + " vs " + (Margin + tooltip.sizeDelta.y).ToString());
        Debug.Log("tooltip.sizeDelta.y: " + tooltip.sizeDelta.y);
        // Uses sizeDelta rather than rect.size and keeps y at least 10 plus that height. It runs
        // last, so it overrides the top clamp.
        if (tooltip.anchoredPosition.y < Margin + tooltip.sizeDelta.y)
        {
            Debug.Log("Bot Adjust: " + (tooltip.anchoredPosition.y - tooltip.sizeDelta.y - Margin).ToString() + " vs " + (Margin + tooltip.sizeDelta.y).ToString());
            tooltip.anchoredPosition = new Vector2(tooltip.anchoredPosition.x, Margin + tooltip.sizeDelta.y);
        }
    }
}
