/*
 * A serializable holder for a base and a modified Stats set.
 */
using UnityEngine;

[System.Serializable]
public class EnemyMonster
{
    [SerializeField] private Stats BaseStats;
    [SerializeField] private Stats ModifedStats;
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
