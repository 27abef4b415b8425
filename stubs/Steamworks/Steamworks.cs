// Stand-in for Facepunch.Steamworks (namespaces Steamworks and Steamworks.Data): no Steam client
// exists here, so SteamClient.Init fails as it does when Steam is not running, and IsValid stays
// false for good. Nothing in this file can make it valid. Only the members the game calls.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamClient
    {
        // Always false: there is no Steam client to connect to.
        public static bool IsValid => false;

        public static void Init(uint appid, bool asyncCallbacks)
        {
            throw new Exception("Steam is not running");
        }

        public static void RunCallbacks()
        {
        }

        public static void Shutdown()
        {
        }
    }

    public static class SteamApps
    {
        // No client, so no language is known and none is offered.
        public static string GameLanguage => "";

        public static string[] AvailableLanguages => Array.Empty<string>();
    }

    public static class SteamUtils
    {
        public static bool IsRunningOnSteamDeck => false;
    }

    public static class SteamUserStats
    {
        // No client, so no achievements are known.
        public static IEnumerable<Data.Achievement> Achievements => Array.Empty<Data.Achievement>();
    }
}

namespace Steamworks.Data
{
    public struct Achievement
    {
        public string Identifier { get; }

        // Nothing can be unlocked without a client.
        public bool Trigger(bool apply = true)
        {
            return false;
        }
    }
}
