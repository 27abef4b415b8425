/*
 * Work-type button for the sorting screen. A click marks it selected, asks the WorkManagerNew
 * singleton to sort by this option and then deselect the others, and shows its image fully opaque.
 * Hovering only toggles MouseIsOver.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class WorkOption : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public bool MouseIsOver = false;
    public GameObject ToolTipPopUp;
    public bool Selected = false;
    public void OnPointerClick(PointerEventData eventData)
    {
        Selected = true;
        WorkManagerNew.Instance.SortByWorkType(this);
        WorkManagerNew.Instance.DeselectOtherWork(this);
        // A zero duration makes the fade to full alpha happen at once.
        GetComponent<Image>().DOFade(1, 0);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        MouseIsOver = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        MouseIsOver = false;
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
