/// <summary>
/// A unit taking part in a battle, as the relics and metaprogression see it.
/// </summary>
public interface ICombat
{
    bool GetIsPlayerControlled();

    Monster GetMonster();

    Stats GetStats();

    void LoseLife(float Damage, ICombat Attacker);

    void Heal(float Amount);

    void ModifyStats(Stats StatsToAdd);

    void AddMaxHP(int Amount);

    void AddRegen(float Amount);

    void AddSpikeDamage(float Amount);

    void AddMoreDodge(float Amount);
}
