/*
 * Singleton that runs one day event through the event panel. InitThisEvent stores the DayEvent,
 * builds one option row per option tagged with its index, shows the localized title and
 * description, and saves the event as completed. Clicking a row calls EventOptionSelected, which
 * applies the result, switches to the results panel and clears the current event before saving.
 * PressedOK closes the panels and checks for a loss. InitThisEvent must run before
 * EventOptionSelected, which reads ThisDayEvent.
 */
using DarkTonic.MasterAudio;
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

public class EventController : MonoBehaviour
{
    private DayEvent ThisDayEvent;
    public TextMeshProUGUI TitleOfEvent;
    public TextMeshProUGUI DescriptionOfEvent;

    public GameObject EventOptionsPrefab;

    public GameObject EventOptionHolder;

    public GameObject EventPanel;
    public GameObject EventOptionPanel;
    public GameObject EventPanelResults;
    

    //Results
    public TextMeshProUGUI EventResultsPanelTitleOfEvent;
    public TextMeshProUGUI EventResultsPannelDescriptionOfEvent;
    public TextMeshProUGUI EventResultsPannelResultsOfEvent;

    public static EventController Instance { get; private set; }

    void Start()
    {
        
    }

    /// <summary>
    /// Keeps the first instance; later copies destroy themselves. Unlike FadeCanvas, it is not kept
    /// across scene loads.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {

            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
    void Update()
    {

    }



    public void EventOptionSelected(int Index)
    {


        EventOptionPanel.SetActive(false);
        EventPanelResults.SetActive(true);


        // The result is applied before the toolbar refresh below, so the toolbar shows the changed
        // values.
        ThisDayEvent.EventResult(Index);

        // The results panel reuses the event's name and description keys from the same
        // localization table.
        EventResultsPanelTitleOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(ThisDayEvent.EventName).Value;
        EventResultsPannelDescriptionOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(ThisDayEvent.DayEventDescription).Value;


        GUIController.Instance.RefreshToolbarGUI();

        // Clearing the current event name before saving means the save no longer records this
        // event as in progress.
        DataManager.Instance.PlayerData.CurrentEventName = "";
        DataManager.Instance.Save();

        MasterAudio.PlaySoundAndForget("MetalHit1");
    }

    public void InitThisEvent(DayEvent ThisEvent)
    {
        Debug.Log("init evet: " + ThisEvent.EventName);
        ThisDayEvent = ThisEvent;
        // Options are built by Init only when the list is empty, so showing an event again keeps
        // its existing options.
        if(ThisEvent.DayEventsOptions.Count == 0)
        {
            ThisEvent.Init();
        }

        EventPanel.SetActive(true);
        EventOptionPanel.SetActive(true);
        EventPanelResults.SetActive(false);

        // Removes the rows from any previous event. Destroy is deferred until the end of the
        // frame, so children can be destroyed while the loop is iterating.
        foreach (Transform child in EventOptionHolder.transform)
        {
            if (child != EventOptionHolder.transform)
                Destroy(child.gameObject);
        }
        
        TitleOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(ThisEvent.EventName).Value;
        DescriptionOfEvent.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(ThisEvent.DayEventDescription).Value;


        // Each row gets its position in DayEventsOptions, and EventSelection passes that number
        // back to EventOptionSelected as Index.
        int count = 0;
        foreach (DayEvent.EventOption TheseOptions in ThisEvent.DayEventsOptions)
        {
            GameObject NewOptions = Instantiate(EventOptionsPrefab, EventOptionHolder.transform, false);

            NewOptions.GetComponent<EventSelection>().Selection = count;
            NewOptions.GetComponent<EventSelection>().IsDisabled = TheseOptions.IsDisabled;
            // Option descriptions are shown as they are, without a localization lookup.
            NewOptions.GetComponent<TextMeshProUGUI>().text = TheseOptions.Description;

            count++;
        }

        // The event counts as completed and is saved as soon as it is shown, before any option is
        // picked.
        DataManager.Instance.PlayerData.CompletedEvents.Add(ThisEvent.EventName);
        DataManager.Instance.Save();
    }

    public void PressedOK()
    {
        EventPanel.SetActive(false);
        EventPanelResults.SetActive(false);



        // The game is lost when barricades or villagers reach zero or less; the save file in
        // persistentDataPath is then deleted.
        if (DataManager.Instance.PlayerData.Barricades <= 0 || DataManager.Instance.PlayerData.NumberOfVillagers <= 0)
        {
            System.IO.File.Delete(Application.persistentDataPath + "/PlayerSave.json");
            GUIController.Instance.LoseScreen.SetActive(true);
            GUIController.Instance.LoseScreenText.text = LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry("Lose_VillagersHaveDied").Value;
        }

        GUIController.Instance.RefreshToolbarGUI();




    }


}
