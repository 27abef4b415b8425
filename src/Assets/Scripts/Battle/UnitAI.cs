using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Settings;

///<summary>
///A unit on the battle field: a zombie of the player or an attacking demon.<br/>
///Before the fight the player can place their zombies. Once the fight starts each unit walks to the nearest living unit
///of the other side and attacks it when it is in range, at the attack speed of its monster.<br/>
///It takes the damage (crit, dodge, armor, damage reduction, damage threshold, lifesteal, spikes), regenerates,
///casts the spells of its spellcaster, calls the combat hooks of the relics and metaprogression and tells the
///BattleAreaController when it dies.
///</summary>
public class UnitAI : MonoBehaviour, ICombat
{
    //The monster this unit fights as (a zombie of the player, or the demon's own stats set on its prefab)
    public Monster ThisMonster;

    //Can this demon be picked for today's encounter, and how much of the day's challenge rating it costs
    public bool CanSpawn = true;
    public int ChallengeRating;

    public bool IsPlayerControlled;

    //Set by the BattleAreaController: placement before the fight, movement and attacks once it starts
    public bool AllowMovement;
    public bool AllowPlacement;
    public bool AllowAttack;

    //What this demon does to the town when it is still alive at the end of the battle
    public int VillagersKilledInBattle;
    public int BarricadesDestroyed;

    //World units per second
    public float MoveSpeed = 2f;

    //The attack range of a unit without a weapon
    public float BaseAttackRange = 1f;

    public HealthBar HealthBar;
    public string UnitDeathSound;
    public RagdollController DeathController;
    public GameObject DeathFXPrefab;
    public Animator SpriteAnimator;
    public TMP_Text NameText;

    //The unit this unit is attacking
    private GameObject CurrentTarget;

    //Where the unit walks once the battle is over
    private Vector2 TargetLocation;
    private bool HasTargetLocation;

    private bool CombatStarted;
    private bool IsBeingPlaced;
    private bool IsDead;

    void Start()
    {
        if (IsPlayerControlled)
        {
            //The monsters max health is calculated on battle spawn
            ThisMonster.MonsterHealthMax = ThisMonster.GetMaxHealth();
            ThisMonster.MonsterHealth = ThisMonster.MonsterHealthMax;

            //The speed buff is brief: it only lasts one battle
            ThisMonster.MonsterAttackSpeedBuffEffect = 0;
        }

        //The monsters armor value is calculated on battle spawn
        ThisMonster.MonsterArmor = ThisMonster.CalculateArmor();
        ThisMonster.AttackCooldown = 0;
        ThisMonster.RegenCooldown = 0;

        if (ThisMonster.HeldWeapon != null)
        {
            ThisMonster.HeldWeapon.Init(this);
        }
        if (ThisMonster.HeldArmor != null)
        {
            ThisMonster.HeldArmor.Init(this);
        }

        if (NameText != null)
        {
            NameText.text = ThisMonster.MonsterName;
        }
        UpdateHealthBar();
    }

    void Update()
    {
        PlaceUnit();

        //The battle is over: walk away
        if (HasTargetLocation)
        {
            if (AllowMovement)
            {
                MoveTo(TargetLocation);
            }
            return;
        }

        if (!AllowAttack || !BattleAreaController.Instance.BattleInProgress)
        {
            return;
        }

        if (!CombatStarted)
        {
            CombatStarted = true;
            foreach (Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
            {
                relic.PreCombat(this);
            }
        }

        Regenerate();

        CurrentTarget = FindNearestUnit(GetEnemyUnits());
        if (CurrentTarget == null)
        {
            return;
        }

        CastSpells();

        ThisMonster.AttackCooldown -= Time.deltaTime;

        if (Vector2.Distance(transform.position, CurrentTarget.transform.position) > GetAttackRange())
        {
            if (AllowMovement)
            {
                MoveTo(CurrentTarget.transform.position);
            }
        }
        else if (ThisMonster.AttackCooldown <= 0)
        {
            ThisMonster.AttackCooldown = 1 / ThisMonster.CalculateAttacksPerSecond();
            DoAttackDamage();
        }
    }

    //The player picks up one of their units before the fight and drops it where the mouse lets go
    void OnMouseDown()
    {
        if (AllowPlacement)
        {
            IsBeingPlaced = true;
        }
    }

    void PlaceUnit()
    {
        if (!IsBeingPlaced)
        {
            return;
        }
        if (!AllowPlacement || !Input.GetMouseButton(0))
        {
            IsBeingPlaced = false;
            return;
        }
        transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, transform.position.y, transform.position.z);
    }

    void MoveTo(Vector2 Location)
    {
        transform.position = Vector2.MoveTowards(transform.position, Location, MoveSpeed * Time.deltaTime);
    }

    float GetAttackRange()
    {
        if (ThisMonster.HeldWeapon != null)
        {
            return ThisMonster.HeldWeapon.Range;
        }
        return BaseAttackRange;
    }

    List<GameObject> GetEnemyUnits()
    {
        if (IsPlayerControlled)
        {
            return BattleAreaController.Instance.AllEnemyUnits;
        }
        return BattleAreaController.Instance.AllPlayerUnits;
    }

    List<GameObject> GetFriendlyUnits()
    {
        if (IsPlayerControlled)
        {
            return BattleAreaController.Instance.AllPlayerUnits;
        }
        return BattleAreaController.Instance.AllEnemyUnits;
    }

    //The dead are taken out of the unit lists, so every unit in them is alive
    GameObject FindNearestUnit(List<GameObject> Units)
    {
        GameObject NearestUnit = null;
        float NearestDistance = float.MaxValue;

        foreach (GameObject Unit in Units)
        {
            float Distance = Vector2.Distance(transform.position, Unit.transform.position);
            if (Distance < NearestDistance)
            {
                NearestDistance = Distance;
                NearestUnit = Unit;
            }
        }
        return NearestUnit;
    }

    void Regenerate()
    {
        ThisMonster.RegenCooldown += Time.deltaTime;
        if (ThisMonster.RegenCooldown >= ThisMonster.RegenSpeed)
        {
            ThisMonster.RegenCooldown = 0;
            if (ThisMonster.ModifedMonsterStats.Regeneration > 0)
            {
                Heal(ThisMonster.ModifedMonsterStats.Regeneration);
            }
        }
    }

    void CastSpells()
    {
        ISpellCaster SpellCaster = GetComponent<ISpellCaster>();
        if (SpellCaster == null || !SpellCaster.IsReadyToCast())
        {
            return;
        }

        if (SpellCaster.CastsSpellsOnAllTargets())
        {
            foreach (GameObject Target in GetEnemyUnits().ToArray())
            {
                ShowSpellCast(SpellCaster.CastRandomSpell(Target.GetComponent<UnitAI>()), Target);
            }
        }
        else
        {
            ShowSpellCast(SpellCaster.CastRandomSpell(CurrentTarget.GetComponent<UnitAI>()), CurrentTarget);
        }
    }

    void ShowSpellCast(ISpell ThisSpell, GameObject Target)
    {
        var SpellCastUI = Instantiate(BattleAreaController.Instance.SpellCastPrefab);
        SpellCastUI.transform.position = Target.transform.position + new Vector3(0, 6, 0);
        SpellCastUI.GetComponent<FloatingText>().InitFloatText(LocalizationSettings.StringDatabase.GetTable("PraiseDead_Localization").GetEntry(ThisSpell.SpellName).Value);
    }

    /// <summary>
    /// Hits the current target (called when the attack lands, also by the DamageHelper animation event).
    /// </summary>
    public void DoAttackDamage()
    {
        if (CurrentTarget == null || IsDead)
        {
            return;
        }
        UnitAI Defender = CurrentTarget.GetComponent<UnitAI>();
        if (!Defender.enabled)
        {
            return;
        }

        foreach (Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
        {
            relic.OnAttack(this, Defender);
        }
        //A relic may have hurt the attacker to death
        if (IsDead)
        {
            return;
        }

        Vector2 DamageRange = ThisMonster.GetDamageRange();
        float Damage = Random.Range(DamageRange.x, DamageRange.y);

        bool CantBeDodged = false;
        foreach (Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
        {
            relic.OnCalcDamage(ref Damage, this, ref CantBeDodged);
        }

        bool IsCrit = false;
        if (Random.value * 100 < ThisMonster.GetCritChance())
        {
            //GetCritMulti() without the relics' share (they add theirs through OnCrit), plus the parts' crit multiplier
            float CritMultiplier = 2 + ThisMonster.MoreCritMulti + ThisMonster.ModifedMonsterStats.CritMulti;
            bool CantBeCrit = false;
            foreach (Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
            {
                relic.OnCrit(ref CritMultiplier, this, ref CantBeCrit);
            }
            if (!CantBeCrit)
            {
                Damage *= CritMultiplier;
                IsCrit = true;
            }
        }

        Defender.TakeDamage(Damage, IsCrit, CantBeDodged, ThisMonster.DoesOverkillDamage, this);
    }

    /// <summary>
    /// Takes a hit: it can be dodged, then the relics, armor, damage threshold and damage reduction lower it.
    /// The attacker (may be null) gets its lifesteal and this unit's spikes.
    /// Overkill damage goes on to another unit of this side.
    /// </summary>
    public void TakeDamage(float Damage, bool IsCrit, bool CantBeDodged, bool DoesOverkillDamage, ICombat Attacker)
    {
        if (IsDead)
        {
            return;
        }

        if (!CantBeDodged && Random.value * 100 < ThisMonster.GetDodgeChance())
        {
            foreach (Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
            {
                relic.OnDodge(this, Damage);
            }
            foreach (MetaProgression Prog in MetaProgressionManager.Instance.PlayerProgress.metaProgressions)
            {
                Prog.OnDodge(this);
            }
            return;
        }

        foreach (Relic relic in DataManager.Instance.PlayerData.CollectedRelics)
        {
            relic.OnDamageTaken(ref Damage, this);
        }

        //Armor and the damage threshold take a flat amount off every hit, then the damage reduction takes its percentage
        Damage -= ThisMonster.MonsterArmor + ThisMonster.MonsterDamageThreshold;
        if (Damage < 0)
        {
            Damage = 0;
        }
        Damage *= 1 - (ThisMonster.CalculateDamageReduction() / 100);

        float OverkillDamage = Damage - ThisMonster.MonsterHealth;

        LoseHealth(Damage, IsCrit);

        if (Attacker != null)
        {
            Attacker.Heal(Damage * Attacker.GetMonster().CalculateLifesteal());

            float SpikeDamage = ThisMonster.ModifedMonsterStats.SpikeDamage;
            if (ThisMonster.HeldArmor != null)
            {
                SpikeDamage += ThisMonster.HeldArmor.SpikeDamage;
            }
            if (SpikeDamage > 0 && !IsDead)
            {
                Attacker.LoseLife(SpikeDamage, this);
            }

            if (IsCrit)
            {
                foreach (MetaProgression Prog in MetaProgressionManager.Instance.PlayerProgress.metaProgressions)
                {
                    Prog.OnCrit(Damage, Attacker);
                }
            }
        }

        //The damage beyond the kill carries over to the next unit of this side
        if (DoesOverkillDamage && IsDead && OverkillDamage > 0)
        {
            GameObject NextUnit = FindNearestUnit(GetFriendlyUnits());
            if (NextUnit != null)
            {
                NextUnit.GetComponent<UnitAI>().LoseLife(OverkillDamage, Attacker);
            }
        }
    }

    /// <summary>
    /// Loses health without dodge or armor (spells, relics, spikes). The attacker may be null.
    /// </summary>
    public void LoseLife(float Damage, ICombat Attacker)
    {
        LoseHealth(Damage, false);
    }

    void LoseHealth(float Damage, bool IsCrit)
    {
        if (IsDead)
        {
            return;
        }

        ThisMonster.MonsterHealth -= Damage;
        ShowFloatingText(BattleAreaController.Instance.DamagePrefab, Damage.ToString("F1"), IsCrit);
        UpdateHealthBar();

        if (ThisMonster.MonsterHealth <= 0)
        {
            IsDead = true;
            BattleAreaController.Instance.UnitHasDied(gameObject);
            //A relic can prevent the death (and heal the unit): then the BattleAreaController leaves the unit enabled
            IsDead = !enabled;
        }
    }

    public void Heal(float Amount)
    {
        //The dead are disabled by the BattleAreaController (a relic preventing the death heals before that)
        if (!enabled)
        {
            return;
        }

        float HealAmount = Mathf.Min(Amount, ThisMonster.MonsterHealthMax - ThisMonster.MonsterHealth);
        if (HealAmount <= 0)
        {
            return;
        }

        ThisMonster.MonsterHealth += HealAmount;
        ShowFloatingText(BattleAreaController.Instance.HealingPrefab, "+" + HealAmount.ToString("F1"), false);
        UpdateHealthBar();
    }

    void ShowFloatingText(GameObject Prefab, string Text, bool IsCrit)
    {
        if (Prefab == null)
        {
            return;
        }
        var PopUp = Instantiate(Prefab, HealthBar.transform.position, Quaternion.identity);
        PopUp.GetComponent<FloatingText>().InitFloatText(Text, IsCrit);
    }

    void UpdateHealthBar()
    {
        HealthBar.UpdateHealthBar(Mathf.Clamp01(ThisMonster.MonsterHealth / ThisMonster.MonsterHealthMax));
        HealthBar.UpdateHealthNumbers(ThisMonster.MonsterHealth, ThisMonster.MonsterHealthMax);
    }

    /// <summary>
    /// Sends the unit walking to a location (the survivors leave the field when the battle is over).
    /// </summary>
    public void NewTargetLocation(Vector2 Location)
    {
        TargetLocation = Location;
        HasTargetLocation = true;
    }

    public bool GetIsPlayerControlled()
    {
        return IsPlayerControlled;
    }

    public Monster GetMonster()
    {
        return ThisMonster;
    }

    public Stats GetStats()
    {
        return ThisMonster.ModifedMonsterStats;
    }

    public void ModifyStats(Stats StatsToAdd)
    {
        ThisMonster.ModifedMonsterStats.Strength += StatsToAdd.Strength;
        ThisMonster.ModifedMonsterStats.Dexterity += StatsToAdd.Dexterity;
        ThisMonster.ModifedMonsterStats.Constitution += StatsToAdd.Constitution;
        ThisMonster.ModifedMonsterStats.Luck += StatsToAdd.Luck;
        ThisMonster.ModifedMonsterStats.Endurance += StatsToAdd.Endurance;
        ThisMonster.ModifedMonsterStats.Regeneration += StatsToAdd.Regeneration;
        ThisMonster.ModifedMonsterStats.SpikeDamage += StatsToAdd.SpikeDamage;
        ThisMonster.ModifedMonsterStats.Armor += StatsToAdd.Armor;
        ThisMonster.ModifedMonsterStats.LifeSteal += StatsToAdd.LifeSteal;
        ThisMonster.ModifedMonsterStats.CritMulti += StatsToAdd.CritMulti;

        ThisMonster.MonsterArmor = ThisMonster.CalculateArmor();
    }

    public void AddMaxHP(int Amount)
    {
        ThisMonster.MonsterHealthMax += Amount;
        ThisMonster.MonsterHealth += Amount;
        UpdateHealthBar();
    }

    public void AddRegen(float Amount)
    {
        ThisMonster.ModifedMonsterStats.Regeneration += Amount;
    }

    public void AddSpikeDamage(float Amount)
    {
        ThisMonster.ModifedMonsterStats.SpikeDamage += Amount;
    }

    public void AddMoreDodge(float Amount)
    {
        ThisMonster.MoreDodgeChance += Amount;
    }
}
