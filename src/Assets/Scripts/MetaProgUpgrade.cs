/*
 * Acts as one button on the meta progression screen, linked by ThisUpgradeName to the
 * MetaProgression entry of the same name in MetaProgressionManager. A left click asks the panel to
 * buy a rank, but only once the total ranks across all entries reach RankRequirement. A right
 * click asks the panel to refund one rank, and hovering shows the upgrade's details in the panel.
 * The title and the count text refresh on enable, on start and on every locale change.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization.Settings;
using TMPro;

public class MetaProgUpgrade : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler 
{

    public string ThisUpgradeName;
    public TextMeshProUGUI UpgradeTitle;
    public TextMeshProUGUI UpgradeCount;

    public int RankRequirement;

    public void OnPointerDown(PointerEventData eventData)
    {
        // Rank gate example: with RankRequirement 5 and 4 ranks bought in total, a left click does
        // nothing.
        if (Input.GetMouseButtonDown(0) && MetaprogressionPanel.Instance.GetTotalUpgradesForRank() >= RankRequirement)
        {
            //Upgrade this Metaprog
            MetaprogressionPanel.Instance.TryToUpgradeThisProgression(this);
            
        }
        if (Input.GetMouseButtonDown(1))
        {
            //Downgrade Metaprog

            MetaprogressionPanel.Instance.TryToDowngradeThisProgression(this);
        }
    }



    public void OnPointerEnter(PointerEventData eventData)
    {
        MetaprogressionPanel.Instance.DisplayMetaProg(this);
    }


    // Start is called before the first frame update
    void Start()
    {
        UpdateGraphics(null);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnEnable()
    {
        // This event is raised every time the locale changes
        LocalizationSettings.SelectedLocaleChanged += UpdateGraphics;
        // Refreshes right after subscribing so the text is current even if the locale changed
        // while the button was disabled.
        UpdateGraphics(null);
    }
    private void OnDisable()
    {
        LocalizationSettings.SelectedLocaleChanged -= UpdateGraphics;
    }

    public void UpdateGraphics(UnityEngine.Localization.Locale newLocale)
    {
        UpgradeTitle.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(ThisUpgradeName).Value;
        // First throws if no entry carries this name. The result reads as current over maximum
        // ranks, for example "2/5".
        UpgradeCount.text = MetaProgressionManager.Instance.PlayerProgress.metaProgressions.First(x => x.UpgradeName == ThisUpgradeName).NumberOfUpgrades.ToString() + "/" + MetaProgressionManager.Instance.PlayerProgress.metaProgressions.First(x => x.UpgradeName == ThisUpgradeName).MaxUpgrades.ToString();
    }
}
