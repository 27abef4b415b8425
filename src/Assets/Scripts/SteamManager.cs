using System;
using UnityEngine;
using Steamworks;
using UnityEngine.Localization.Settings;

public class SteamManager : MonoBehaviour
{
    // Placeholder: set to the game's Steam app id
    private const uint SteamAppId = 0u;

    public static SteamManager ThisManager;
    /// <summary>
    /// The first instance persists across scenes and initializes Steam once. Later copies destroy
    /// themselves.
    /// </summary>
    private void Awake()
    {
        Debug.Log("steam manager exists on: " + gameObject.name);
        if (ThisManager == null)
        {
            ThisManager = this;


            DontDestroyOnLoad(gameObject);
            InitializeSteam();

        }
        else if (ThisManager != this)
        {
            Debug.Log("another copy of steam manager exists!");
            Destroy(gameObject);
        }
    }

    private void InitializeSteam()
    {
        
        // Skips Init when a Steam client is already valid.
        if (!SteamClient.IsValid)
        {
            try
            {
                // Initialize the Steamworks client
                SteamClient.Init(SteamAppId, true);
                Debug.Log("STEAMWORKS LOADING");
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                // Handle initialization error
            }
        }

    }

    void Start()
    {
        

    }

    void Update()
    {
        // Steam callbacks only fire when pumped, so this runs every frame.
        SteamClient.RunCallbacks();
    }

    private void OnApplicationQuit()
    {
        // Shutdown only runs if a client is still valid.
        if (SteamClient.IsValid)
        {
            SteamClient.Shutdown();
        }
    }
}
