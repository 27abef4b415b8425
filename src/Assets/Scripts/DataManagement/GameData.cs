/*
 * Splits the PraiseDeadGameData text into cells and adds one cell per row to ZombieNames, skipping
 * the first row, then logs how long that took. Each call appends again, so calling it twice
 * duplicates the names.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

[System.Serializable]
public class GameData
{
    public TextAsset PraiseDeadGameData;
    public TextAsset PD_Events_Text;

    [SerializeReference]
    public List<string> ZombieNames = new List<string>();

    private int NumberOfColumns = 1;
    public void LoadAllGameData()
    {
        UnityEngine.Debug.Log("Trying to import Praise Dead Game Data");

        System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();

        stopwatch.Start();

        if (PraiseDeadGameData == null) { UnityEngine.Debug.LogError("No Data..."); return; }

        string[] FullData = PraiseDeadGameData.text.Split(new string[] { "\t", "\n" },
                                System.StringSplitOptions.None);

        // The text is split on both tabs and newlines, so this counts cells, not lines. For
        // example, 5 cells with 1 column gives 5/1-1 = 4 rows, and indices 1 to 4 are read.
        int NumberOfRows = (FullData.Length / NumberOfColumns) - 1;

        for (int i = 0; i < NumberOfRows; i++)
        {
            ZombieNames.Add(FullData[NumberOfColumns * (i + 1)]);
        }


        stopwatch.Stop();

        UnityEngine.Debug.Log("Loading Game Data took :" + stopwatch.ElapsedMilliseconds.ToString() + " Milliseconds");
    }
}
