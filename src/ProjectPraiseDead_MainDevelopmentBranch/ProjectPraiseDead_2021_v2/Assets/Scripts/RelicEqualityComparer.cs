/*
 * Treats relics as equal when they are the same object or report the same name. Hash codes come
 * from that name, so Equals and GetHashCode agree.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization.Settings;

public class RelicEqualityComparer : IEqualityComparer<Relic>
{
    public bool Equals(Relic x, Relic y)
    {
        if (ReferenceEquals(x, y))
            return true;

        if (x is null || y is null)
            return false;

        return x.GetRelicName() == y.GetRelicName();
    }

    public int GetHashCode(Relic relic)
    {
        if (relic == null)
            return 0;

        return relic.GetRelicName().GetHashCode();
    }
}
