/*
 * Roster entry for one monster that drives the LabController singleton's stat preview. InitRoster
 * must run first to bind the monster and fill its labels. Hovering lights the highlight and
 * previews this monster. A left press puts the monster up for repair and keeps its highlight lit.
 * Leaving restores the preview from the controller's current state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class ZombieRosterItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
    public Monster monster;
    public TMPro.TextMeshProUGUI NameText;
    public TMPro.TextMeshProUGUI PowerText;
    public GameObject Highight;
    public bool WasSelected;
    public bool IsForWorkScene;

    public void OnPointerDown(PointerEventData eventData)
    {
        // Only left presses select; other buttons do nothing.
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            LabController.Instance.PutMonsterUpForRepair(monster);
            LabController.Instance.ClearHighlights();
            Highight.SetActive(true);
            WasSelected = true;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        Highight.SetActive(true);
        LabController.Instance.UpdateStatPreview(monster, true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (!WasSelected)
        {
            Highight.SetActive(false);
        }

        // The preview falls back to the default view when neither monster is set. If both are set,
        // both calls run and the repair monster's runs last.
        if (LabController.Instance.PreviewMonster == null && LabController.Instance.MonsterUpForRepair == null)
        {
            LabController.Instance.UpdateStatPreview();
        }
        if (LabController.Instance.PreviewMonster != null)
        {
            LabController.Instance.UpdateStatPreview(LabController.Instance.PreviewMonster);
        }
        if (LabController.Instance.MonsterUpForRepair != null)
        {
            LabController.Instance.UpdateStatPreview(LabController.Instance.MonsterUpForRepair, true);
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitRoster(Monster ThisMonster, bool IsWorkScene)
    {
        monster = ThisMonster;
        NameText.text = ThisMonster.MonsterName;
        IsForWorkScene = IsWorkScene;
        // Power is the sum of GetItemCost over the body parts: costs of 2, 3 and 5 show "10", and
        // an empty list shows "0".
        PowerText.text = ThisMonster.MonsterBody.BodyParts.Sum(x => x.GetItemCost()).ToString();
    }
}
