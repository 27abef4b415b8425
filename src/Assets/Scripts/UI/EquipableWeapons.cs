/*
 * Holds weapon prefabs and animator controllers assigned in the inspector. It has no logic; other
 * code reads these fields.
 */
using UnityEngine;

public class EquipableWeapons : MonoBehaviour
{
    public GameObject Sword;
    public GameObject SwordRare;
    public GameObject SwordLegendary;
    public GameObject Axe;
    public GameObject HookedKnife;
    /// <summary>
    /// The rare, legendary, axe and hooked-knife fields have no controllers of their own here.
    /// </summary>
    public RuntimeAnimatorController SwordController;

    public GameObject Dagger;
    public RuntimeAnimatorController DaggerController;

    public GameObject Spear;
    public RuntimeAnimatorController SpearController;

    public GameObject Crossbow;
    public RuntimeAnimatorController CrossbowController;
}
