using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Structure of Metaprog save data
/// </summary>
[System.Serializable]
public class MetaProgSaveData
{
    public int SoulsAvailable;

    /// <summary>
    /// SerializeReference lets Unity keep the concrete MetaProgression subclass of each entry.
    /// </summary>
    [SerializeReference]
    public List<MetaProgression> metaProgressions = new List<MetaProgression>();

}
