using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// IsMouseOver is true only between pointer enter and exit. It needs an EventSystem and a
/// raycast-targetable object.
/// </summary>
public class Compost : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public bool IsMouseOver = false;
    public void OnPointerEnter(PointerEventData eventData)
    {
        IsMouseOver = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        IsMouseOver = false;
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
