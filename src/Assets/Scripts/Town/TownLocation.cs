/*
 * Handles clicks on a town building. Clicks are ignored while the event panel, the options menu or
 * the escape panel is active. Locked shops also ignore clicks: the Witch before day 2, the
 * BlackSmith before day 3 and the Demonologist before day 4. Any other click asks GameManager to
 * transition to the building's Location.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using UnityEngine.Localization.Settings;

public class TownLocation : MonoBehaviour
{

    public GameLocation Location;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnMouseEnter()
    {

    }

    private void OnMouseDown()
    {
        if (TownManager.Instance.TheEventController.EventPanel.activeSelf == false && OptionsMenuController.Instance.Menu.activeSelf == false && OptionsMenuController.Instance.Escape.activeSelf == false)
        {
            // These day thresholds match those in TownManager.SetShopClosedStatusBasedOnDay, so a
            // closed sign and a refused click go together.
            if (Location == GameLocation.Witch && DataManager.Instance.PlayerData.DayNumber < 2)
                return;
            if (Location == GameLocation.BlackSmith && DataManager.Instance.PlayerData.DayNumber < 3)
                return;
            if (Location == GameLocation.Demonologist && DataManager.Instance.PlayerData.DayNumber < 4)
                return;
            GameManager.Instance.TransitionToGameLocation(Location);
        }
    }

}
