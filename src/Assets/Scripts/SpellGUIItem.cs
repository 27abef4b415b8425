using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;
using DarkTonic.MasterAudio; 
/// <summary>
/// Battle spell button. It shows the spell icon, selects the spell for casting, and shows a
/// localized description and cost on hover.
/// </summary>
public class SpellGUIItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Image SpellIcon;
    public ISpell ThisSpell;
   
   
    void Start()
    {

    }

    void Update()
    {
        
    }


    public void InitSpell(ISpell SpellToInit)
    {
        ThisSpell = SpellToInit;
        Debug.Log("Spells/Icons/" + ThisSpell.SpellIconName);
        // The icon must sit under a Resources folder at GraphicalAssets/Spells/Icons, named by
        // SpellIconName.
        SpellIcon.sprite = Resources.Load<Sprite>("GraphicalAssets/Spells/Icons/"+ThisSpell.SpellIconName);
    }

    public void SelectSpell()
    {
        // Selecting needs at least one charge and energy of at least the cost. For example, cost 3
        // with energy 3 passes.
        if (DataManager.Instance.PlayerData.SpellCharges > 0 && DataManager.Instance.PlayerData.Energy >= ThisSpell.SpellCost)
        {
            MasterAudio.PlaySound("SpellClick");
            // Other spells are cleared first so only this button shows as selected.
            BattleAreaController.Instance.UnselectAllSpells();
            BattleAreaController.Instance.SpellCastingFX.textureSheetAnimation.SetSprite(0, Resources.Load<Sprite>("GraphicalAssets/Spells/Icons/" + ThisSpell.SpellIconName));
            // The system cursor is hidden while the ghost icon stands in for it.
            Cursor.visible = false;
            BattleAreaController.Instance.SpellIconGhost.gameObject.SetActive(true);
            BattleAreaController.Instance.SpellIconGhost.sprite = Resources.Load<Sprite>("GraphicalAssets/Spells/Icons/" + ThisSpell.SpellIconName);

            BattleAreaController.Instance.SelectedSpell = ThisSpell;
            GetComponent<Image>().color = GetComponent<Button>().colors.selectedColor;
        }
        else
        {
            // Both checks can flash at once. The error sound plays in either case.
            if (DataManager.Instance.PlayerData.SpellCharges == 0)
            {
                GUIController.Instance.FlashText(BattleAreaController.Instance.SpellCharges);
            }
            if (DataManager.Instance.PlayerData.Energy < ThisSpell.SpellCost)
            {
                GUIController.Instance.FlashText(GUIController.Instance.EnergyText);
            }
            MasterAudio.PlaySound("ErrorNoise");
        }
    }


    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
        GameObject.Find("TextToolTip").GetComponent<TextToolTip>().background.gameObject.SetActive(true);
        // Builds "description\nCost: N Energy". The words "Cost" and "Energy" come from the
        // PraiseDead_Localization table.
        GameObject.Find("TextToolTip").GetComponent<TextToolTip>().SetTooltipText(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(ThisSpell.SpellDescription).Value + "\n"+ LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("BattleScene_Cost").Value + ": " + ThisSpell.SpellCost.ToString() + " " + LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("BattleScene_Energy").Value ,GetScreenPosition( gameObject.GetComponent<RectTransform>()), false);

    }
    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
        GameObject.Find("TextToolTip").GetComponent<TextToolTip>().background.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns this element's pivot in screen pixels for any canvas render mode. Returns
    /// Vector2.zero when there is no parent canvas.
    /// </summary>
    public Vector2 GetScreenPosition(RectTransform rectTransform)
    {
        // Find the parent Canvas
        Canvas canvas = rectTransform.GetComponentInParent<Canvas>();
        if (canvas == null)
        {
            Debug.LogError("No parent Canvas found!");
            return Vector2.zero;
        }

        // Check for different render modes
        if (canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            // Screen Space - Overlay
            return rectTransform.position;
        }
        else if (canvas.renderMode == RenderMode.WorldSpace)
        {
            // World Space
            return Camera.main.WorldToScreenPoint(rectTransform.position);
        }
        else
        {
            // Screen Space - Camera (using the camera that rendered the Canvas)
            return RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, rectTransform.position);
        }
    }
}
