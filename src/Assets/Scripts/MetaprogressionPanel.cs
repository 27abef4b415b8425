/*
 * Runs the meta progression screen: spending souls on upgrade ranks, refunding one rank or all of
 * them, and showing the hovered upgrade's details. Each change edits
 * MetaProgressionManager.Instance.PlayerProgress directly and saves it to file at once. It then
 * refreshes the affected MetaProgUpgrade text, plays a sound and rewrites the souls label. Entries
 * are found by UpgradeName with First, so each button's name must match a saved entry or the
 * lookup throws.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;
using DarkTonic.MasterAudio;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;


public class MetaprogressionPanel : MonoBehaviour
{

    public TextMeshProUGUI SoulsAvailableText;
    public TextMeshProUGUI UpgradeName;
    public TextMeshProUGUI UpgradeDescription;
    public TextMeshProUGUI UpgradeCost;


    public List<MetaProgUpgrade> AllUpgradeGUI = new List<MetaProgUpgrade>();

    public static MetaprogressionPanel Instance { get; private set; }
    /// <summary>
    /// Keeps a single Instance; any later copy destroys its own GameObject.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(this.gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        SoulsAvailableText.text = MetaProgressionManager.Instance.PlayerProgress.SoulsAvailable.ToString();

        // The detail texts stay blank until an upgrade is hovered.
        UpgradeName.text = "";
        UpgradeDescription.text = "";
        UpgradeCost.text = "";
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void ResetAllMetaProg()
    {
        foreach (MetaProgression ThisProgress in MetaProgressionManager.Instance.PlayerProgress.metaProgressions)
        {
            // Each rank cost the same UpgradeCost, so the full price comes back. For example, 2
            // ranks at 250 return 500 souls and the count drops to 0.
            MetaProgressionManager.Instance.PlayerProgress.SoulsAvailable += ThisProgress.NumberOfUpgrades * ThisProgress.UpgradeCost;
            ThisProgress.NumberOfUpgrades = 0;
        }

        MetaProgressionManager.Instance.SaveSettings();

        // Only buttons listed in AllUpgradeGUI refresh here; others update on their next enable or
        // locale change.
        foreach (MetaProgUpgrade Metagui in AllUpgradeGUI)
        {
            Metagui.UpdateGraphics(null);
        }

        // Stops any playing copy first so rapid clicks don't stack the sound.
        MasterAudio.StopAllOfSound("RemoveAllProg");
        MasterAudio.PlaySoundAndForget("RemoveAllProg", 1);
        SoulsAvailableText.text = MetaProgressionManager.Instance.PlayerProgress.SoulsAvailable.ToString();


    }
    public void TryToUpgradeThisProgression(MetaProgUpgrade ThisUpgrade)
    {
        MetaProgression ThisProgress = MetaProgressionManager.Instance.PlayerProgress.metaProgressions.First(x => x.UpgradeName == ThisUpgrade.ThisUpgradeName);
        // Needs both enough souls and a count below MaxUpgrades. With 240 souls and a cost of 250,
        // nothing changes and only the label is rewritten.
        if(ThisProgress.UpgradeCost <= MetaProgressionManager.Instance.PlayerProgress.SoulsAvailable && ThisProgress.NumberOfUpgrades < ThisProgress.MaxUpgrades)
        {
            MetaProgressionManager.Instance.PlayerProgress.SoulsAvailable -= ThisProgress.UpgradeCost;
            ThisProgress.NumberOfUpgrades += 1;

            MetaProgressionManager.Instance.SaveSettings();

            ThisUpgrade.UpdateGraphics(null);

            MasterAudio.StopAllOfSound("AllocateMetaProg");
            MasterAudio.PlaySoundAndForget("AllocateMetaProg", 1);
            // Finishes any running tween first, so the punch starts from the settled scale and
            // repeated clicks don't build up a size change.
            ThisUpgrade.gameObject.transform.DOComplete();
            ThisUpgrade.gameObject.transform.DOPunchScale(new Vector3(.3f, .3f, .3f), 0.2f, 10, 1f);

        }

        SoulsAvailableText.text = MetaProgressionManager.Instance.PlayerProgress.SoulsAvailable.ToString();

    }

    public void TryToDowngradeThisProgression(MetaProgUpgrade ThisUpgrade)
    {
        MetaProgression ThisProgress = MetaProgressionManager.Instance.PlayerProgress.metaProgressions.First(x => x.UpgradeName == ThisUpgrade.ThisUpgradeName);
        if (ThisProgress.NumberOfUpgrades > 0)
        {
            // A downgrade refunds one full UpgradeCost and needs at least one bought rank.
            MetaProgressionManager.Instance.PlayerProgress.SoulsAvailable += ThisProgress.UpgradeCost;
            ThisProgress.NumberOfUpgrades -= 1;

            MetaProgressionManager.Instance.SaveSettings();

            ThisUpgrade.UpdateGraphics(null);

            MasterAudio.StopAllOfSound("RemoveMetaProg");
            MasterAudio.PlaySoundAndForget("RemoveMetaProg", 1);
            ThisUpgrade.gameObject.transform.DOComplete();
            // A negative punch makes the button shrink briefly, unlike the growing punch on
            // upgrade.
            ThisUpgrade.gameObject.transform.DOPunchScale(new Vector3(-.1f, -.1f, -.1f), 0.2f, 10, 1f);
        }

        SoulsAvailableText.text = MetaProgressionManager.Instance.PlayerProgress.SoulsAvailable.ToString();
    }

    public void DisplayMetaProg(MetaProgUpgrade ThisUpgrade)
    {
        MetaProgression metaprog =  MetaProgressionManager.Instance.PlayerProgress.metaProgressions.First(x => x.UpgradeName == ThisUpgrade.ThisUpgradeName);
        UpgradeName.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(metaprog.UpgradeName).Value;
        UpgradeDescription.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(metaprog.UpgradeDescription).Value;
        // Shows the localized SoulsCost text, a space, then the cost number.
        UpgradeCost.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("SoulsCost").Value + " " + metaprog.UpgradeCost.ToString();
    }

    public void CloseMetaProgPanel()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Adds up the bought ranks of every entry; MetaProgUpgrade compares this sum with its
    /// RankRequirement. For example, ranks 2, 3 and 0 give 5.
    /// </summary>
    public int GetTotalUpgradesForRank()
    {
        int TotalUpgrades = 0;
        foreach (MetaProgression Progress in MetaProgressionManager.Instance.PlayerProgress.metaProgressions) 
        {
            TotalUpgrades += Progress.NumberOfUpgrades;
        }

        Debug.Log(TotalUpgrades);
        return TotalUpgrades;
    }
}
