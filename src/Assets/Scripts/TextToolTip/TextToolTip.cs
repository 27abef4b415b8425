/*
 * Places a TextMeshPro tooltip at a screen point, sizes its background image to fit the text up to
 * MaxWidth, and keeps it inside the canvas. SetTooltipText moves the background, stores the text
 * and fixes the text width to MaxWidth. It resizes straight away only when the object is active in
 * the hierarchy; otherwise the isTooltipTextSet flag makes OnEnable do the resize later.
 * AdjustTooltipSize measures the text, sizes both rects, sets the pivot and then calls
 * NewNew_PositionTooltip to clamp the final anchoredPosition.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TextToolTip : MonoBehaviour
{

    public Image background;
    public TextMeshProUGUI tooltipText;

    public float MaxWidth = 120f; // Maximum width of the tooltip in pixels

    bool isTooltipTextSet = false;
    public void SetTooltipText(string text, Vector2 Location, bool DisplayLeft = false)
    {
        background.transform.position = Location;

        tooltipText.text = text;
        isTooltipTextSet = true;

        RectTransform rectTransform = tooltipText.rectTransform;
        Vector2 sizeDelta = rectTransform.sizeDelta;
        // Fixing the width to MaxWidth first makes the text wrap at that width, so the later
        // height measurement matches the wrapped layout.
        sizeDelta.x = MaxWidth;
        tooltipText.rectTransform.sizeDelta = sizeDelta;
        // While inactive, sizing is skipped and deferred to OnEnable.
        if (gameObject.activeInHierarchy)
            AdjustTooltipSize(DisplayLeft);

    }


    private void OnEnable()
    {
        // The DisplayLeft choice is not stored, so a resize on enable always uses the
        // right-extending pivot.
        if (isTooltipTextSet)
            AdjustTooltipSize(false);
    }
    void AdjustTooltipSize(bool DisplayLeft)
    {
        RectTransform BackgroundTransform = background.rectTransform;
        BackgroundTransform.sizeDelta = new Vector2(0, 0);
        // Regenerates the text mesh now, so textInfo.lineCount below reflects the text just
        // assigned rather than the previous one.
        tooltipText.ForceMeshUpdate();

        RectTransform rectTransform = tooltipText.rectTransform;
        Vector2 sizeDelta = rectTransform.sizeDelta;
        sizeDelta.x = MaxWidth;
        tooltipText.rectTransform.sizeDelta = sizeDelta;
        TMP_TextInfo textInfo = tooltipText.textInfo;

        int count = textInfo.lineCount;

 
        float prefferedWidth = Mathf.Min(tooltipText.GetPreferredValues().x, MaxWidth);
        float prefferedHeight = tooltipText.GetPreferredValues().y;
        if (count > 1)
        {
            prefferedWidth = Mathf.Min(tooltipText.GetRenderedValues().x, MaxWidth);
        }
        // Adds 4 units of padding to each axis, so text measuring 80x20 gets an 84x24 background,
        // and the text rect is then given the same size.
        BackgroundTransform.sizeDelta = new Vector2(prefferedWidth + 4, prefferedHeight + 4);
        tooltipText.rectTransform.sizeDelta = BackgroundTransform.sizeDelta;

        // The layout and canvases are rebuilt so that rect.size, read during positioning, already
        // holds the new size.
        LayoutRebuilder.ForceRebuildLayoutImmediate(BackgroundTransform);
        Canvas.ForceUpdateCanvases();
        // A pivot of (1,0) puts the bottom-right corner at the anchor point, so the tooltip grows
        // left; (0,0) makes it grow right and up.
        if (DisplayLeft)
            BackgroundTransform.pivot = new Vector2(1, 0);
        else
            BackgroundTransform.pivot = new Vector2(0, 0);

        NewNew_PositionTooltip(BackgroundTransform);
    }

    /// <summary>
    /// Clamps against the CanvasScaler reference resolution. Screen.height * (referenceResolution.y
    /// / Screen.height) reduces to referenceResolution.y. The bottom check runs last, so it wins
    /// over the top check when the tooltip is too tall.
    /// </summary>
    public void New_PositionTooltip(RectTransform tooltip)
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(tooltip);

        Vector2 tooltipSize = tooltip.rect.size;

        CanvasScaler canvascaler = tooltip.GetComponentInParent<CanvasScaler>();

        float borderOffset = 10f;

        if (tooltip.anchoredPosition.x < borderOffset)
        {
            tooltip.anchoredPosition = new Vector2(borderOffset, tooltip.anchoredPosition.y);
        }
        if (tooltip.anchoredPosition.y + tooltipSize.y + borderOffset > Screen.height * (canvascaler.referenceResolution.y / Screen.height))
        {

            tooltip.anchoredPosition = new Vector2(tooltip.anchoredPosition.x, (Screen.height * (canvascaler.referenceResolution.y / Screen.height)) - borderOffset - tooltipSize.y);
        }
        if (tooltip.anchoredPosition.x + tooltipSize.x + borderOffset > Screen.width * (canvascaler.referenceResolution.x / Screen.width))
        {

            tooltip.anchoredPosition = new Vector2(canvascaler.referenceResolution.x - tooltipSize.x - borderOffset, tooltip.anchoredPosition.y);
        }
        if (tooltip.anchoredPosition.y < borderOffset)
        {
            tooltip.anchoredPosition = new Vector2(tooltip.anchoredPosition.x, borderOffset);
        }
    }

    /// <summary>
    /// Clamps anchoredPosition to the canvas rect with a 10-unit margin, keeping the right edge
    /// clear of the side bars. With a 2000-wide canvas and a 1920 reference width, BlackBarSize is
    /// 40. A 200-wide tooltip at x 1800 exceeds 2000-40-10 = 1950, so x becomes 2000-200-10-40 =
    /// 1750.
    /// </summary>
    public void NewNew_PositionTooltip(RectTransform tooltip)
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(tooltip);

        Vector2 position = tooltip.anchoredPosition;
        Vector2 tooltipSize = tooltip.rect.size;

        CanvasScaler canvascaler = tooltip.GetComponentInParent<CanvasScaler>();
        Canvas canvas = tooltip.GetComponentInParent<Canvas>();

        float borderOffset = 10f;

        float xPos = position.x;
        float yPos = position.y;

        Vector2 CanvasResolution = canvas.GetComponent<RectTransform>().sizeDelta;
        float BlackBarSize = (CanvasResolution.x - canvascaler.referenceResolution.x) / 2;


        // The left clamp uses only borderOffset and does not add BlackBarSize.
        if (xPos < borderOffset)
        {
            xPos = borderOffset;
        }
        if (xPos + tooltipSize.x > CanvasResolution.x - BlackBarSize - borderOffset)
        {
            xPos = CanvasResolution.x - tooltipSize.x - borderOffset - BlackBarSize;
        }
        // Check if the tooltip is off the top of the screen
        if (yPos + tooltipSize.y > CanvasResolution.y - borderOffset)
        {
            yPos = CanvasResolution.y - tooltipSize.y - borderOffset;
        }
        // Check if the tooltip is off the bottom of the screen
        if (yPos < borderOffset)
        {
            yPos = borderOffset;
        }

        tooltip.anchoredPosition = new Vector2(xPos, yPos);

    }
}
