/*
 * Hides the new-relic, generic message and already-purchased relic popups when the component
 * starts, so they stay hidden until other code activates them.
 */
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

public class WitchController : MonoBehaviour
{

    public GameObject NewRelicPopup;
    public GameObject GenericMessagePopup;
    public GameObject AlreadyPurchasedRelicPopup;

    void Start()
    {
        this.NewRelicPopup.SetActive(false);
        this.GenericMessagePopup.SetActive(false);
        AlreadyPurchasedRelicPopup.SetActive(false);
    }
    void Update()
    {

    }
}
