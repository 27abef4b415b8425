/*
 * One clickable event option: it greys out its text at Start if disabled and, when enabled, sends
 * its Selection index to EventController on click.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EventSelection : MonoBehaviour,IPointerClickHandler // required interface when using the OnPointerClick method.
{
    /// <summary>
    /// Stays -1 until EventController assigns the option's index.
    /// </summary>
    public int Selection = -1;

    public bool IsDisabled = false;
    
    void Start()
    {
        if(IsDisabled)
        {
            this.GetComponent<TextMeshProUGUI>().color = Color.gray;
        }
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        if(IsDisabled)
        {
            return;
        }
        EventController.Instance.EventOptionSelected(Selection);
    }


}
