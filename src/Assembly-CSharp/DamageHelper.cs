/*
 * Forwards a damage call to the UnitAI on this object or a parent.
 */
using UnityEngine;

public class DamageHelper : MonoBehaviour
{
    public void DoDamageFromParentScript()
    {
        GetComponentInParent<UnitAI>().DoAttackDamage();
    }
}
