using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Turns the linked text green while the pointer is over this element.
/// </summary>
public class StatHighlighter : MonoBehaviour, IPointerEnterHandler,IPointerExitHandler
{
    Color BaseColorOfText;
    Color HighlightColor = Color.green;
    public TextMeshProUGUI TextToHighlightOnMouseOver;

    public void OnPointerEnter(PointerEventData eventData)
    {
        
        TextToHighlightOnMouseOver.color = HighlightColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        TextToHighlightOnMouseOver.color = BaseColorOfText;
    }
    void Start()
    {
        // The base color is read once in Start. Any later color change made elsewhere is lost on
        // pointer exit.
        BaseColorOfText = TextToHighlightOnMouseOver.color;
    }

    void Update()
    {
        
    }
}
