using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DarkTonic.MasterAudio; 

/// <summary>
/// Holds which part location this element stands for.
/// </summary>
public class ShowPartOfType : MonoBehaviour, IPointerClickHandler
{
   public PartLocation ThisLocation;
  

    public void OnPointerClick(PointerEventData eventData)
    {
    }

     void Start()
    {

    }

     void Update()
    {

    }
}
