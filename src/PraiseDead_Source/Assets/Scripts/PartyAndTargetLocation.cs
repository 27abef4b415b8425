/*
 * A serializable record of one party on a dungeon map: its monsters, current and target positions,
 * pending item and gold rewards, and automation flags.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PartyAndTargetLocation
{
    public System.Guid PartyID;
    public int DungeonID;
    public Vector2 PartyPosition;
    public Vector2 PartyTargetLocation;
    public List<Monster> ThisParty = new List<Monster>();
    public bool HeadingToTarget;
    public List<IItem> ItemRewards = new List<IItem>();
    public bool PartyIsAutomated;
    public bool DoNotResendParty;

    public int GoldReward;
}
