using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GoldText : MonoBehaviour
{

    public Image background;
    public TextMeshProUGUI tooltipText;

    void Start()
    {
        
    }

    /// <summary>
    /// Fits the background to the text's preferred size. The old size is zeroed first so it does
    /// not constrain the measurement.
    /// </summary>
    public void AdjustTooltipSize()
    {
        RectTransform imageRectT = background.rectTransform;

        // 1. Reset the image so it doesn't clip the text
        imageRectT.sizeDelta = new Vector2(0, 0);

        // 2. Force TMP to recalc its mesh
        tooltipText.ForceMeshUpdate();

        // 3. Get TMPs ideal w/h
        Vector2 desired = tooltipText.GetPreferredValues();
        float w = desired.x;
        float h = desired.y;

        // 4. Resize the background image
        imageRectT.sizeDelta = new Vector2(w, h);
        // The text box is given the same size, so wrapping and alignment use the background's
        // bounds.
        tooltipText.rectTransform.sizeDelta = imageRectT.sizeDelta;

        // 5. Rebuild layout to keep the UI tidy
        LayoutRebuilder.ForceRebuildLayoutImmediate(imageRectT);
        Canvas.ForceUpdateCanvases();
    }
}
