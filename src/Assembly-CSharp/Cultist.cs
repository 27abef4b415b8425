/*
 * Gives a unit two spells and a cooldown timer that runs only while its UnitAI is enabled and a
 * battle is in progress. Once the timer passes 1.5 seconds the unit can cast a random spell, and
 * casting resets the timer to zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class Cultist : MonoBehaviour, ISpellCaster
{
    public List<ISpell> SpellList = new List<ISpell>();

    private float _CastingCooldown = 0.0f;
    private float CastingCooldown = 1.5f;
    public ISpell CastRandomSpell(UnitAI ThisTarget)
    {
        // Needs the list filled by Start; with no spells the index is out of range.
        ISpell ThisSpell = SpellList[Random.Range(0, SpellList.Count)];
        ThisSpell.CastSpellOnTarget( ThisTarget);
        Debug.Log("Casting spell - " + this.gameObject.name);
        _CastingCooldown = 0.0f;
        return ThisSpell;
    }

    public ISpell CastSpellOnAllTargets()
    {
        return null;
    }

    public bool CastsSpellsOnAllTargets()
    {
        return false;
    }

    public bool IsReadyToCast()
    {
        // The comparison is strictly greater, so the unit is ready only after more than 1.5
        // seconds of counted time.
        if (_CastingCooldown > CastingCooldown)
        {
            return true;
        }
        return false; 
    }
    // Start is called before the first frame update
    void Start()
    {
        SpellList.Add(new WeakenSpell());
        SpellList.Add(new HurtSpell());
    }

    // Update is called once per frame
    void Update()
    {
        if (this.GetComponent<UnitAI>().enabled == true && BattleAreaController.Instance.BattleInProgress == true)
        {
            _CastingCooldown += Time.deltaTime;
        }
    }
}
