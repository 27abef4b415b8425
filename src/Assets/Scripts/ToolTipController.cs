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

        Vector2 position1 = ToolTipObject.GetComponent<RectTransform>().anchoredPosition;
        if (position1.x + ToolTipObject.GetComponent<RectTransform>().rect.width > Screen.width)
            position1.x = Screen.width - ToolTipObject.GetComponent<RectTransform>().rect.width - 10f;

        if (position1.y + ToolTipObject.GetComponent<RectTransform>().rect.height > Screen.height)
            position1.y = Screen.height - ToolTipObject.GetComponent<RectTransform>().rect.height - 10f;

        if (position1.y - ToolTipObject.GetComponent<RectTransform>().rect.height < 0f)
            position1.y = 10f;

        ToolTipObject.GetComponent<RectTransform>().anchoredPosition = position1;
    }

}
