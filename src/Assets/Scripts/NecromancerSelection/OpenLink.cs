/*
 * Handles a clickable link element. OpenLinkHere opens linkName as a URL, and pointer enter and
 * exit show and hide a shared tooltip that is found by name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization.Settings;
using static DarkTonic.MasterAudio.MasterAudio;

public class OpenLink : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public string linkName;
    public string LocalizationID;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OpenLinkHere()
    {
        Application.OpenURL(linkName);
    }

    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
        // The sound plays on every enter, even when no tooltip text is set.
        PlaySoundAndForget("MouseOverWooden");

        if (LocalizationID != "")
        {
            // The tooltip object is looked up by the name TextToolTip on each event rather than
            // cached.
            GameObject.Find("TextToolTip").GetComponent<TextToolTip>()
            .background.gameObject.SetActive(true);

            GameObject.Find("TextToolTip").GetComponent<TextToolTip>()
            .SetTooltipText(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(LocalizationID).Value, gameObject.transform.position, false);
        }

    }
    public void OnPointerExit(PointerEventData eventData)
    {
        // Hides the background on every exit, whether or not enter showed it.
        GameObject.Find("TextToolTip").GetComponent<TextToolTip>()
           .background.gameObject.SetActive(false);
    }
}
