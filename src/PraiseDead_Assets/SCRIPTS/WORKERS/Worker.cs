/*
 * Wraps a Monster as an inventory item with a persistent Guid, exposing its name, a fixed zombie
 * icon, zero cost and common rarity, and a shared zombie tooltip anchored to its slot.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
public class Worker : MonoBehaviour, IItem
{
    public Monster ThisWorker;
    public GameObject InThisSlot;

    [JsonProperty]
    private Guid _ItemID;
    public Guid ItemID => _ItemID;

    [JsonConstructor]
    public Worker()
    {
        // Newtonsoft runs this constructor before it fills fields, so a fresh Guid is made here
        // and then replaced by the saved _ItemID when one exists.
        _ItemID = _ItemID == Guid.Empty ? Guid.NewGuid() : ItemID;

    }

    #region Constructors
    public Worker(Monster thisWorker) : this()
    {
        ThisWorker = thisWorker;
    }
    #endregion
    void IItem.ClearTooltip()
    {
        // Both tooltip methods need a scene object named ZombieTooltip that carries a
        // ZombieToolTip component.
        GameObject.Find("ZombieTooltip").GetComponent<ZombieToolTip>().ToolTip.SetActive(false);
    }
    void IItem.DisplayTooltip()
    {
        GameObject.Find("ZombieTooltip").GetComponent<ZombieToolTip>().InitTooltipForZombie(ThisWorker, InThisSlot.GetComponent<RectTransform>());
    }
    int IItem.GetItemCost()
    {
        return 0;
    }

    Sprite IItem.GetItemIcon()
    {
        return Resources.Load<Sprite>("GraphicalAssets/PD_ZombieIcon");
    }
    public Rarity GetRarity()
    {
        return Rarity.Common;
    }
    void Start()
    {

    }

    void Update()
    {

    }

    public string GetItemName()
    {
        return ThisWorker.MonsterName;
    }
}
