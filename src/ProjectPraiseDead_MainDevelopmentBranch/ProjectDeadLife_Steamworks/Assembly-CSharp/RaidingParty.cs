/*
 * Component holding a party-and-target location and a fixed move speed of 0.5.
 */
using UnityEngine;

public class RaidingParty : MonoBehaviour
{
    public PartyAndTargetLocation ThisParty;
    float MoveSpeed = 0.5f;
}
