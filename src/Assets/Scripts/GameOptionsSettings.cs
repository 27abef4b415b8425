/*
 * Serializable set of player option values with defaults: volumes at 1.0 and vsync on, with frame
 * cap, resolution, window mode and language kept as display strings, plus ritual level limits and
 * combat speed.
 */
using System;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;



[System.Serializable]
public class GameOptionsSettings
{
    public float MasterVolume = 1.0f;
    public float MusicVolume = 1.0f;
    public float EffectsVolume = 1.0f;
    public bool QuickCompostEnabled = false;
    public int MaxRitualLevel;
    public int RitualLevelSelected;
    public bool VSync = true;
    public string MaxFramerate = "120";
    public string Resolution = "1920x1080";
    public string WindowedMode = "Full Screen";
    public float CombatSpeed = 1.0f;
    public string Langauge = "English";
}
