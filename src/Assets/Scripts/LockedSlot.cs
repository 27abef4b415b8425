using UnityEngine;

/// <summary>
/// Lockicon is marked JsonIgnore, so it is null after loading until a lock icon is assigned again.
/// </summary>
[System.Serializable]
public class LockedSlot
{
    /// <summary>
    /// The position in the inventory
    /// </summary>
    public int index;

    /// <summary>
    /// The Item that is locked
    /// </summary>
    public Part ThisItem;

    /// <summary>
    /// The lock UI GameObject for the lock item, which just 
    /// uses the UI locked icon 
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public GameObject Lockicon;


}
