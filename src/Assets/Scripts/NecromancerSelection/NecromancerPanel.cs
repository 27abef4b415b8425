/*
 * Fills the necromancer detail panel from a Necromancer object. init stores the object and lets it
 * create its relics. It then writes the localized name, the relic texts, the relic icons and the
 * portrait sprite into the assigned UI elements.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Localization.Settings;
using static DarkTonic.MasterAudio.MasterAudio;
using UnityEngine.Windows;

public class NecromancerPanel : MonoBehaviour
{
    [SerializeField]
    public TextMeshProUGUI NecroName;

    [SerializeField]
    public TextMeshProUGUI Relic1Name;
    [SerializeField]
    public Image Relic1Image;
    [SerializeField]
    public TextMeshProUGUI Relic1DescriptionText;


    [SerializeField]
    public TextMeshProUGUI Relic2Name;
    [SerializeField]
    public Image Relic2Image;
    [SerializeField]
    public TextMeshProUGUI Relic2DescriptionText;

    [SerializeField]
    public Image NecromancerImage;

    [SerializeField]
    public Image Relic1BG;
    [SerializeField]
    public Image Relic2BG;

    /// <summary>
    /// The necromancer last passed to init; it is replaced on every call.
    /// </summary>
    public Necromancer CurrentNecro;

    public void init (Necromancer ThisNecromancer)
    {
        CurrentNecro = ThisNecromancer;
        // Must run before the relic reads below, since the subclasses create StartingRelic1 and
        // StartingRelic2 only in Init.
        CurrentNecro.Init();

        // Shows the localized Necromancer label, a space, then the raw name, e.g. the entry value
        // followed by Rhal.
        NecroName.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Necromancer").Value + " " + ThisNecromancer.NecromancerName;

        // The relic's name and description strings are used as keys into the
        // PraiseDead_Localization table rather than shown directly.
        Relic1Name.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(CurrentNecro.StartingRelic1.GetItemName()).Value;
        Relic1Image.sprite = ThisNecromancer.StartingRelic1.GetItemIcon();
        Relic1DescriptionText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(CurrentNecro.StartingRelic1.GetRelicDescription()).Value;

        Relic2Name.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(CurrentNecro.StartingRelic2.GetItemName()).Value;
        Relic2Image.sprite = ThisNecromancer.StartingRelic2.GetItemIcon();
        Relic2DescriptionText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(CurrentNecro.StartingRelic2.GetRelicDescription()).Value;

        // Loads by Resources path, e.g. NecromancerAssets/Necromancer_Rhal for Rhal.
        NecromancerImage.sprite = Resources.Load<Sprite>("NecromancerAssets/"+CurrentNecro.NecromancerSprite);
    }



}
