using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.EventSystems;

public class NecroSelectionArrowButton : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// This is the signed step, e.g. -1 for left and +1 for right. The selection wraps within 1 to
    /// 4.
    /// </summary>
    public  int ChangeAmount;
    public void OnPointerClick(PointerEventData eventData)
    {
        NecromancerSelection.Instance.NecromancerSelectionButton(ChangeAmount);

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
