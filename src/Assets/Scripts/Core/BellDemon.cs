using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;

public class BellDemon : MonoBehaviour, ISpellCaster
{
    public List<ISpell> SpellList = new List<ISpell> { };
    public float CastingCooldown = 5f;
    public float _CastingCooldown;
   
    public ISpell CastRandomSpell(UnitAI ThisTarget)
    {
        MasterAudio.PlaySoundAndForget("BellSpell");
        Debug.Log("Casting spell - " + gameObject.name);
        // Random.Range with int bounds excludes the upper bound, so the index stays within
        // 0..Count-1. The list must hold at least one spell; Start adds the only one.
        var RandomSpell = SpellList[Random.Range(0, SpellList.Count)];
        RandomSpell.CastSpellOnTarget(ThisTarget); //has to be first so we can see the victim hurt.
        // Restarts the cooldown that Update builds up during battle.
        _CastingCooldown = 0;
        return RandomSpell;
    }

    public bool CastsSpellsOnAllTargets()
    {
        return true;
    }

    public bool IsReadyToCast()
    {
        // Strictly greater, so with a cooldown of 5 the caster is ready only after more than 5
        // seconds of counted battle time.
        if (_CastingCooldown > CastingCooldown)
            return true;
        else
            return false;
    }

    // Start is called before the first frame update
    void Start()
    {
        SpellList.Add(new HurtSpell()); //this is the only spell right now
    }

    // Update is called once per frame
    void Update()
    {
        //only count down if you are on the battle grid and not dead.
        if (GetComponent<UnitAI>().enabled == true && BattleAreaController.Instance.BattleInProgress == true)
            _CastingCooldown = _CastingCooldown + Time.deltaTime;
    }
}
