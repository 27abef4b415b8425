using System;
using UnityEngine;

///<summary>
///Monster class for monsters.<br/>
///This class represents the monster/character such as dwarf, human, vampire, zombie. It may have varied content between monsters. The monster will have stats and apply them as needed in battles and wherever is neccecary.<br/>
///The function of the monster class is<br/>
///1) Creating new monsters with a set head, set arms and set legs.<br/>
///2) The class will take in inputs from the creator of those heads/arms and legs
///and those values will be set to the variables in this class.<br/>
///3) The class will initialise with default values if inputs are not found for
///health, armor, defense, attack.
///</summary>
[Serializable] 
public class Monster
{
    //The name of this monster
    public string MonsterName = "";

    //Monsters starting X Location
    public float StartingLocationX;

    //Store a reference to every body part this monster has inside of a custom object for simplicity (prelude to custom editors) 
    [SerializeField]
    public Body MonsterBody;

    //The monsters base stats as defined in the editor
    [SerializeField]
    public Stats BaseMonsterStats;

    //The monsters actual stats after mods, applied after combat each round
    public Stats ModifedMonsterStats;

    //To show when this monster has performed an action this turn depending on monster speed the monster may have been activated by placing down the card perveiously registerd
    public bool HasBeenUsedThisTurn;

    //The monsters base APS - altered by gear
    public float MonsterBaseAttacksPerSecond = 0.6f;

    //The current attack cooldown (Figured out by 1 / MonsterBaseAttacksPerSecond)
    public float AttackCooldown;

    //The cooldown between attacks of a multi attack
    public float MultiAttackCooldown = 0.15f;

    //GUID/Identifier for the monster
    [SerializeField]
    public Guid ID;


    //Monsters current health
    public float MonsterHealth = 0;

    //The monsters max health calculated on battle spawn
    public float MonsterHealthMax = 0;

    //The monsters armor value calcualted on battle spawn
    public float MonsterArmor = 0;

    //Monster brief speed buff per sundown?
    public float MonsterAttackSpeedBuffEffect = 0f;


    //The monsters damage threshold calculated on battle spawn

    public float MonsterDamageThreshold;

    //The seconds till next hp gain
    public float RegenSpeed = 1f;

    public float RegenCooldown;

    //Stat bonus from metaprogession (+x% Damage)
    public float MoreDamageMulti;

    //More dodge chance from metaprogression
    public float MoreDodgeChance;

    //More DR from metaprogression
    public float MoreDR;

    //More "Flat Health" from metaprogression
    public int MoreHealth;

    //Health gained from CON from metaprogression (+2 Default)
    public int ConHealthMultiAdd;

    //+x% total crit damage from metaprogression
    public float MoreCritMulti;

    //Does Overkill damage (bullet in face extra damage)
    public bool DoesOverkillDamage;

    //Improved damage range from metaprogression (+25% damage)
    public bool ImprovedDamageRange;

    //Monster damage when demonologist is set
    public float DemonologistMoreDamage;

    //The current weapon this monster has.
    public IWeapon HeldWeapon;

    //The current armor this monster has.
    public IArmor HeldArmor;


    /// <summary>
    /// Creates an empty monster
    /// </summary>
    public Monster()
    {
    }

    /// <summary>
    /// Initialises the monster with Guis and set parts
    /// </summary>
    /// <param name="ThisMonstersBody"></param>
    public Monster(Body ThisMonstersBody)
    {

        MonsterBody = ThisMonstersBody;
        // SetMonsterStats rebuilds BaseMonsterStats anyway.
        BaseMonsterStats = new Stats(3,3,3,3,3,0,0,0,0,0);
        // SetMonsterStats copies into this object field by field instead of replacing it, so it
        // must exist first.
        ModifedMonsterStats = new Stats(3,3,3,3,3,0,0,0,0,0);


        ID = Guid.NewGuid();

        SetMonsterStats();

    }

    /// <summary>
    /// Used to overwrite monster stats when needed. (Like when they enter battle or such)
    /// </summary>
    public void MonsterInitOverride()
    {
        //only update stats if there is a body equipped
       
        if (MonsterBody.BodyParts.Count > 0)
        {
            // SetMonsterStats adds to these with +=, so they are cleared first. Without this, a
            // second init would stack the bonuses again, e.g. ConHealthMultiAdd going from 1 to 2.
            this.MoreDamageMulti = 0;
            this.MoreDodgeChance = 0;
            this.MoreHealth = 0;
            this.ConHealthMultiAdd = 0;
            this.MoreDR = 0;
            this.MoreCritMulti = 0;
            this.DoesOverkillDamage = false;
            this.ImprovedDamageRange = false;
            this.MonsterDamageThreshold = 0;
            this.MonsterArmor = 0f;
            this.DemonologistMoreDamage = 0;

            // With no body parts nothing is reset or recomputed; the earlier stats and health
            // stay.
            this.SetMonsterStats();
        }
        
    }

    /// <summary>
    /// Set the monsters base stats taken from the equip parts
    /// </summary>
    private void SetMonsterStats()
    {
        // Starts from fresh default 3s each time, so part and metaprogression bonuses never pile
        // up over repeated calls.
        BaseMonsterStats = new Stats(3,3,3,3,3,0,0,0,0,0);

        //Iterate through part modifiers and apply their effects to the characters base stats.
        foreach( Part EquippedPart in MonsterBody.BodyParts )
        {
            foreach (IModifier Mod in EquippedPart.PartModifiers)
            {
                Mod.ApplyModifier(ref BaseMonsterStats);
            }
        }
        // Runs after part modifiers, so hooks see the part-modified base stats. Upgrades bought
        // later apply at the next recompute.
        foreach (MetaProgression Prog in MetaProgressionManager.Instance.PlayerProgress.metaProgressions)
        {
            Prog.OnZombieCreation(this);


        }


        // Demonologist trades are added after metaprogression and also stack, which is why
        // MonsterInitOverride zeroes these fields first.
        MoreHealth += DataManager.Instance.PlayerData.DemonologistTrade_HP;
        DemonologistMoreDamage += DataManager.Instance.PlayerData.DemonologistTrade_Dmg;


        // Must come before GetMaxHealth, which reads ModifedMonsterStats.Constitution.
        ModifedMonsterStats.SpikeDamage = BaseMonsterStats.SpikeDamage;
        ModifedMonsterStats.Armor = BaseMonsterStats.Armor;
        ModifedMonsterStats.LifeSteal = BaseMonsterStats.LifeSteal;
        ModifedMonsterStats.Regeneration = BaseMonsterStats.Regeneration;
        ModifedMonsterStats.CritMulti = BaseMonsterStats.CritMulti;
        ModifedMonsterStats.Strength = BaseMonsterStats.Strength;
        ModifedMonsterStats.Luck = BaseMonsterStats.Luck;
        ModifedMonsterStats.Constitution = BaseMonsterStats.Constitution;
        ModifedMonsterStats.Dexterity = BaseMonsterStats.Dexterity;
        ModifedMonsterStats.Endurance = BaseMonsterStats.Endurance;
        //setting healthmax to the formula:
        MonsterHealthMax = GetMaxHealth();
        // Every recompute, including MonsterInitOverride, restores full health.
        MonsterHealth = MonsterHealthMax;

    }

    /// <summary>
    /// Converts input weapon/armor/speed etc etc into APS.
    /// </summary>
    /// <returns></returns>
    public float CalculateAttacksPerSecond()
    {
        float ThisMonsterAPS = MonsterBaseAttacksPerSecond;

        if(HeldWeapon != null)
        {
            // A weapon's APS replaces the base rather than scaling it.
            ThisMonsterAPS = HeldWeapon.AttacksPerSecond;
        }

        if(HeldArmor != null)
        {
            ThisMonsterAPS *= HeldArmor.SpeedAmount;
        }

        // Weapon 1.0, armor 0.9 and a 0.2 buff give 1.0 * 0.9 * 1.2 = 1.08.
        ThisMonsterAPS *= (1 + MonsterAttackSpeedBuffEffect);

        return ThisMonsterAPS;
    }


    /// <summary>
    /// Calculates the monsters damage reduction from using endurance stat and armor.
    /// </summary>
    /// <returns></returns>
    public float CalculateDamageReduction()
    {
        float DRAmount = 0;

        // Returned as a percent, not a fraction; MoreDR 0.09 becomes 9.
        DRAmount += MoreDR * 100;

        // Endurance gives diminishing returns that never reach 100: End 10 gives 0.3 / 1.3, about
        // 23.1.
        float EndScaling = (((ModifedMonsterStats.Endurance * 0.03f) / (1 + (0.03f * ModifedMonsterStats.Endurance))) * 100);

        DRAmount += EndScaling;

        if(HeldArmor != null)
        {
            DRAmount += HeldArmor.DamageReduction * 100;
        }

        //DR Caps at 90% - Consts apply so easy to hit this DR sometimes
        //PLUS: ALL DR does is add time to battle even if its 90%
        if(DRAmount > 90)
        {
            // The cap applies to the total of MoreDR, Endurance and armor.
            DRAmount = 90;
        }

        return DRAmount;
    }

    /// <summary>
    /// Calculates the monsters lifesteal from weapons/modified stats
    /// </summary>
    /// <returns></returns>
    public float CalculateLifesteal()
    {
        float LifestealValue = 0;

        // Kept in stored units and not scaled by 100, unlike damage reduction and dodge.
        LifestealValue += ModifedMonsterStats.LifeSteal;

        if(HeldWeapon != null)
        {
            LifestealValue += HeldWeapon.LifeSteal;
        }

        return LifestealValue;
    }

    /// <summary>
    /// Calculates the monsters armor from their stats and gear
    /// </summary>
    /// <returns></returns>
    public float CalculateArmor()
    {
        float ArmourValue = 0;

        if(HeldArmor != null)
        {
            ArmourValue += HeldArmor.Armor;
        }

        ArmourValue += ModifedMonsterStats.Armor;

        return ArmourValue;
    }

    /// <summary>
    /// Returns monster max health
    /// </summary>
    /// <returns></returns>
    public float GetMaxHealth()
    {
        // Con 3 with no bonuses gives 6. ConHealthMultiAdd 1 and MoreHealth 5 give 5 + 3 * 3 = 14.
        return MoreHealth + (ModifedMonsterStats.Constitution * (2 + ConHealthMultiAdd));

    }

    /// <summary>
    /// Calculates the monsters Damage Range using Weapon multiplier and strength stat
    /// </summary>
    /// <returns></returns>
    public UnityEngine.Vector2 GetDamageRange()
    {

        // x is the minimum damage and y the maximum. The maximum is always 1.25 times the base,
        // scaled by MoreDamageMulti and any weapon multiplier.
        if (ImprovedDamageRange)
        {
            if (HeldWeapon != null)
            {

                // With improved range the minimum is the full base value: Strength 8 with no other
                // bonus gives 8 to 10.
                return new UnityEngine.Vector2((1 + MoreDamageMulti) * HeldWeapon.DamageMultiplier * (ModifedMonsterStats.Strength+DemonologistMoreDamage),
                   (1+MoreDamageMulti) * HeldWeapon.DamageMultiplier * ((ModifedMonsterStats.Strength+DemonologistMoreDamage) + ((ModifedMonsterStats.Strength+DemonologistMoreDamage)/4)));
            }

            return new UnityEngine.Vector2((1 + MoreDamageMulti) * (ModifedMonsterStats.Strength+DemonologistMoreDamage),
                  (1 + MoreDamageMulti) * ((ModifedMonsterStats.Strength+DemonologistMoreDamage) + ((ModifedMonsterStats.Strength+DemonologistMoreDamage) / 4)));
        }

        else
        {
            if (HeldWeapon != null)
            {

                // Without it the minimum loses a quarter of Strength: Strength 8 gives 6 to 10.
                return new UnityEngine.Vector2((1 + MoreDamageMulti) * HeldWeapon.DamageMultiplier * ((ModifedMonsterStats.Strength + DemonologistMoreDamage) - ((ModifedMonsterStats.Strength) / 4)),
                   (1 + MoreDamageMulti) * HeldWeapon.DamageMultiplier * ((ModifedMonsterStats.Strength + DemonologistMoreDamage) + ((ModifedMonsterStats.Strength + DemonologistMoreDamage) / 4)));
            }

            return new UnityEngine.Vector2((1 + MoreDamageMulti) * ((ModifedMonsterStats.Strength + DemonologistMoreDamage) - ((ModifedMonsterStats.Strength) / 4)),
                  (1 + MoreDamageMulti) * ((ModifedMonsterStats.Strength + DemonologistMoreDamage) + ((ModifedMonsterStats.Strength + DemonologistMoreDamage) / 4)));
        }
    }

    /// <summary>
    /// Calculates the monsters dodge chance effects using dexterity
    /// </summary>
    /// <returns></returns>
    public float GetDodgeChance()
    {
        // MoreDodgeChance is a fraction, added before the conversion to percent.
        float DodgeChance = MoreDodgeChance;

        float DexCalc = ModifedMonsterStats.Dexterity * 0.04f / (1f + (0.04f * ModifedMonsterStats.Dexterity));

        DodgeChance += DexCalc;
        DodgeChance *= 100;

        // The 90 cap keeps at least one hit in ten landing.
        if (DodgeChance > 90)
        {
            DodgeChance = 90;
        }

        return DodgeChance;
    }

    /// <summary>
    /// Gets the monsters crit chance using luck stat
    /// </summary>
    /// <returns></returns>
    public float GetCritChance()
    {
        float CritChance = 0;

        // Luck has diminishing returns and no cap: 3 Luck gives about 8.3%, and no Luck value
        // reaches 100%.
        CritChance += ModifedMonsterStats.Luck * 0.03f / (1f + (0.03f * ModifedMonsterStats.Luck));
        CritChance *= 100;
        return CritChance;
    }

    public float GetCritMulti()
    {
        float ExtraCritDamageMulti = 0;
        // Relics add to the total by ref; they are read on every call, so newly collected relics
        // count at once.
        foreach(Relic ThisRelic in DataManager.Instance.PlayerData.CollectedRelics)
        {
            ThisRelic.OnMonsterCardCheckCritMulti(ref ExtraCritDamageMulti);
        }
        // Base 2; MoreCritMulti 0.5 and no relics give 2.5.
        return 2 + MoreCritMulti + ExtraCritDamageMulti;
    }

}
