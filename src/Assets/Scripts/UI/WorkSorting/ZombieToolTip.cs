/*
 * Fills a monster's stat tooltip and places it beside the UI element that asked for it.
 * InitTooltipForZombie activates the tooltip, positions it with PositionTooltip, then writes the
 * name and the five stat lines. Placement works in screen pixels. Canvas reference-resolution
 * sizes are scaled to the real screen, and the tooltip is offset from the caller toward the screen
 * centre.
 */
using UnityEngine;

public class ZombieToolTip : MonoBehaviour
{
    public GameObject ToolTip;
    public TMPro.TextMeshProUGUI NameText;
    public TMPro.TextMeshProUGUI StrengthText;
    public TMPro.TextMeshProUGUI DexterityText;
    public TMPro.TextMeshProUGUI ConstitutionText;
    public TMPro.TextMeshProUGUI EnduranceText;
    public TMPro.TextMeshProUGUI LuckText;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitTooltipForZombie(Monster ThisMonster, RectTransform caller)
    {
        ToolTip.SetActive(true);
        PositionTooltip(ToolTip.GetComponent<RectTransform>(), caller);
        NameText.text = ThisMonster.MonsterName;
        // Each stat line is "+", the modified stat value, a space, then the label looked up in the
        // PraiseDead_Localization table.
        StrengthText.text = "+" + ThisMonster.ModifedMonsterStats.Strength.ToString() + " " + UnityEngine.Localization.Settings.LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_Strength").Value;
        DexterityText.text = "+" + ThisMonster.ModifedMonsterStats.Dexterity.ToString() + " " + UnityEngine.Localization.Settings.LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_Dexterity").Value;
        ConstitutionText.text = "+" + ThisMonster.ModifedMonsterStats.Constitution.ToString() + " " + UnityEngine.Localization.Settings.LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_Constitution").Value;
        EnduranceText.text = "+" + ThisMonster.ModifedMonsterStats.Endurance.ToString() + " " + UnityEngine.Localization.Settings.LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_Endurance").Value;
        LuckText.text = "+" + ThisMonster.ModifedMonsterStats.Luck.ToString() + " " + UnityEngine.Localization.Settings.LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Stat_Luck").Value;
    }

    public void PositionTooltip(RectTransform tooltip, RectTransform caller)
    {

        //Position Tooltip on Caller
        //High res variable due to mobile
        UnityEngine.UI.CanvasScaler canvas = tooltip.GetComponentInParent<Canvas>().GetComponent<UnityEngine.UI.CanvasScaler>();
        // Pixels per reference unit on each axis: a 1920-wide screen with a 960 reference width
        // gives Res.x of 2.
        Vector2 Res = new Vector2(Screen.width / canvas.referenceResolution.x, Screen.height / canvas.referenceResolution.y);
     
        Vector2 worldspace = Camera.main.WorldToScreenPoint(caller.transform.position);

        // Screen.width / 2 is integer division. On the right half, the tooltip shifts left by half
        // the caller's width plus its own width: x 1500, caller 100, tooltip 200 and Res 2 give
        // 1500 - 100 - 400 = 1000. A point exactly on the midline gets no horizontal offset.
        if (worldspace.x > Screen.width / 2)
        {
            worldspace.x -= (caller.sizeDelta.x / 2f) * Res.x;
            worldspace.x -= tooltip.sizeDelta.x * Res.x;
        }

        else if (worldspace.x < Screen.width / 2)
        {
            worldspace.x += (caller.sizeDelta.x / 2f) * Res.x;
        }

        // In the upper half the tooltip moves down, and in the lower half it moves up. Each move
        // is half the caller's height plus the tooltip's height.
        if (worldspace.y > Screen.height / 2)
        {
            worldspace.y -= (caller.sizeDelta.y / 2f) * Res.y;
            worldspace.y -= tooltip.sizeDelta.y * Res.y;
        }

        else if (worldspace.y < Screen.height / 2)
        {
            worldspace.y += (caller.sizeDelta.y / 2f) * Res.y;
            worldspace.y += tooltip.sizeDelta.y * Res.y;
        }

        tooltip.transform.position = worldspace;
    }
}
