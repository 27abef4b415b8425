using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Forwards click, enter and exit on this object to the DemonologistManager set in the inspector.
/// Events need an EventSystem and a raycaster.
/// </summary>
public class MouseOverCheck : MonoBehaviour,
   IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public DemonologistManager demonologistManager;

    public void OnPointerClick(PointerEventData eventData)
    {
        demonologistManager.DisplayTradeWindow();
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        demonologistManager.MouseOverZoom();
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        demonologistManager.MouseOutZoom();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
