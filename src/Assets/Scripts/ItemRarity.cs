/*
 * A serializable pairing of a Rarity level with an integer spawn weighting.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

[System.Serializable]
public class ItemRarity
{
    public Rarity RarityLevel;
    public int SpawnWeighting;
}
