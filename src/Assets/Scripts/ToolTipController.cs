/*
 * Shows a tooltip GameObject whose first child holds a TextMeshPro label. It sets a 12pt font and
 * the message, activates the object and moves it to the given position, then pulls its
 * anchoredPosition back inside Screen.width and Screen.height with a 10-pixel margin.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class ToolTipController : MonoBehaviour
{

    [SerializeField]
    private GameObject ToolTipObject;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void DisplayToolTip(string Message, Vector3 position, float Duration, bool LeftPivot)
    {
        ToolTipObject.transform.GetChild(0).GetComponent<TextMeshProUGUI>().fontSize = 12f;

        ToolTipObject.SetActive(true);

        ToolTipObject.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = Message;

        ToolTipObject.GetComponent<RectTransform>().position = position;

        LayoutRebuilder.ForceRebuildLayoutImmediate(transform as RectTransform);

        Vector2 tooltipPosition = ToolTipObject.GetComponent<RectTransform>().anchoredPosition;
        // Example: with a rect width of 200 on a 1920-wide screen, x 1800 overflows, so x becomes
        // 1920-200-10 = 1710.
        if (tooltipPosition.x + ToolTipObject.GetComponent<RectTransform>().rect.width > Screen.width)
            tooltipPosition.x = Screen.width - ToolTipObject.GetComponent<RectTransform>().rect.width - 10f;

        if (tooltipPosition.y + ToolTipObject.GetComponent<RectTransform>().rect.height > Screen.height)
            tooltipPosition.y = Screen.height - ToolTipObject.GetComponent<RectTransform>().rect.height - 10f;

        // The bottom test subtracts the height from y, and any failing position is set to 10.
        if (tooltipPosition.y - ToolTipObject.GetComponent<RectTransform>().rect.height < 0f)
            tooltipPosition.y = 10f;

        ToolTipObject.GetComponent<RectTransform>().anchoredPosition = tooltipPosition;
    }

}
