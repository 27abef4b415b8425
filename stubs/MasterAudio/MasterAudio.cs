// Stand-in for DarkTonic.MasterAudio (the MasterAudio sound plug-in): there is no sound device here.
// It plays nothing; every sound, group, bus and playlist call is written to the log with
// UnityEngine.Debug.Log ("[MasterAudio] PlaySoundAndForget MetalHit1"), and volumes keep what was set.
// Only the members the game calls; no nested types, so `using static` brings in nothing else.
using System.Collections.Generic;
using System.Globalization;

namespace DarkTonic.MasterAudio
{
    /// <summary>
    /// Every call is written as one log line prefixed with [MasterAudio]; PlaySoundAndForget adds
    /// volume, pitch, delay and variation only when they differ from their defaults, numbers given
    /// to at most three decimals. Set volumes are kept but scale nothing, unlike the plug-in; Reset
    /// restores 1 and clears bus volumes.
    /// </summary>
    public static class MasterAudio
    {
        private static float masterVolumeLevel = 1f;
        private static float playlistMasterVolume = 1f;
        private static readonly Dictionary<string, float> busVolumes = new Dictionary<string, float>();
        internal static void Reset() { masterVolumeLevel = playlistMasterVolume = 1f; busVolumes.Clear(); }

        public static float MasterVolumeLevel
        {
            get => masterVolumeLevel;
            set
            {
                masterVolumeLevel = value;
                Log("MasterVolumeLevel " + Format(value));
            }
        }

        public static float PlaylistMasterVolume
        {
            get => playlistMasterVolume;
            set
            {
                playlistMasterVolume = value;
                Log("PlaylistMasterVolume " + Format(value));
            }
        }

        public static void SetBusVolumeByName(string busName, float newVolume)
        {
            busVolumes[busName] = newVolume;
            Log("SetBusVolumeByName " + busName + " " + Format(newVolume));
        }

        public static void PlaySoundAndForget(string sType, float volumePercentage = 1f, float? pitch = null,
            float delaySoundTime = 0f, string variationName = null)
        {
            string line = "PlaySoundAndForget " + sType;
            if (volumePercentage != 1f)
            {
                line += " volume " + Format(volumePercentage);
            }
            if (pitch.HasValue)
            {
                line += " pitch " + Format(pitch.Value);
            }
            if (delaySoundTime != 0f)
            {
                line += " delay " + Format(delaySoundTime);
            }
            if (variationName != null)
            {
                line += " variation " + variationName;
            }
            Log(line);
        }

        public static void PlaySound(string sType)
        {
            Log("PlaySound " + sType);
        }

        public static void StopAllOfSound(string sType)
        {
            Log("StopAllOfSound " + sType);
        }

        public static void PauseSoundGroup(string sType)
        {
            Log("PauseSoundGroup " + sType);
        }

        public static void UnpauseSoundGroup(string sType)
        {
            Log("UnpauseSoundGroup " + sType);
        }

        public static void ChangePlaylistByName(string playlistName)
        {
            Log("ChangePlaylistByName " + playlistName);
        }

        private static string Format(float value)
        {
            return value.ToString("0.###", CultureInfo.InvariantCulture);
        }

        private static void Log(string line)
        {
            UnityEngine.Debug.Log("[MasterAudio] " + line);
        }
    }
}
