using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class SortPartsByStat : MonoBehaviour, IPointerClickHandler
{
    public AttributeStat ThisStat;
    public Inventory InventoryToSort;
    public void OnPointerClick(PointerEventData eventData)
    {
        MasterAudio.PlaySound("ButtonSnap");
        Debug.Log("Clicked");
        // The scene checks are independent. If both Church and Lab are loaded, both get sorted.
        // Only the Church path uses InventoryToSort.
        if (SceneManager.GetSceneByName("Church").IsValid())
        {
            MonsterPartShop.Instance.SortInventoryPartsByStat(ThisStat, InventoryToSort);
        }
        if (SceneManager.GetSceneByName("Lab").IsValid())
        {
            LabController.Instance.SortInventoryPartsByStat(ThisStat);
        }
    }

  
    void Start()
    {
      
    }

    void Update()
    {
        
    }
}
