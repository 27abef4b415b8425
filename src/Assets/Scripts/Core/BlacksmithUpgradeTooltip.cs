/*
 * Shows the scene's shared text tooltip with the next blacksmith upgrade cost while the pointer is
 * over this UI element, and hides it when the pointer leaves. Start finds the object named
 * "TextToolTip" once and hides its background. Pointer enter builds the text and places it at this
 * element's screen position, worked out by GetScreenPosition from the parent canvas's render mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization.Settings;

public class BlacksmithUpgradeTooltip : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private GameObject tooltipGameObject;
    private TextToolTip tooltip;

    void Start()
    {

        // If no object has this name, tooltip stays null and pointer enter does nothing.
        tooltipGameObject = GameObject.Find("TextToolTip");// 查找场景中已有的ToolTip组件
        if (tooltipGameObject != null)
        {
            tooltip = tooltipGameObject.GetComponent<TextToolTip>();
            tooltip.background.gameObject.SetActive(false);//hide the tooltip background
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {

        if (tooltip != null)
        {
            tooltip.background.gameObject.SetActive(true);
            // The text is the first localized entry, a space, the cost, a space, then the second
            // entry, so a cost of 200 puts " 200 " between the two entries.
            tooltip.SetTooltipText(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Blacksmith_Tooltip_Upgrade_P1").Value
               + " "+ DataManager.Instance.GetNextBlacksmithShopUpgradeCost().ToString() + " " +
            LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Blacksmith_Tooltip_Upgrade_P2").Value
                , GetScreenPosition(gameObject.GetComponent<RectTransform>()));
        }

    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (tooltipGameObject != null)
            tooltip.background.gameObject.SetActive(false);
    }

    public Vector2 GetScreenPosition(RectTransform rectTransform)
    {
        Canvas canvas = rectTransform.GetComponentInParent<Canvas>();

        if (canvas == null)
        {
            Debug.LogError("No parent Canvas found!");
            return Vector2.zero;
        }

        // In overlay mode the transform position is already in screen pixels. World-space canvases
        // are projected through Camera.main, and camera-space canvases through the canvas's own
        // worldCamera.
        if (canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            // 直接返回 Canvas 左下角为 (0,0) 的屏幕坐标
            return rectTransform.position;
        }
        else if (canvas.renderMode == RenderMode.WorldSpace)
        {
            // 使用主摄像机计算屏幕位置
            return Camera.main.WorldToScreenPoint(rectTransform.position);
        }
        else // ScreenSpaceCamera
        {
            // 直接转换为屏幕坐标
            return RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, rectTransform.position);
        }
    }
}
