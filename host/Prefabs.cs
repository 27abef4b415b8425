// The battle unit prefabs: the demons of the GameManager's enemy list and the player's zombie.
using TMPro;
using UnityEngine;
using UnityEngine.U2D.Animation;

namespace PraiseTheDead.Host
{
    public static class Prefabs
    {
        /// <summary>The enemy list: M1-M6 by challenge rating (M4 a Cultist, M6 a BellDemon) and the bosses of days 7, 14, 21.</summary>
        public static void Enemies(GameManager gm)
        {
            // After the name, Enemy takes challenge rating, health, stats, villagers killed and
            // barricades destroyed. Stats takes Strength, Dexterity, Constitution, Luck,
            // Endurance, Regeneration, SpikeDamage, Armor, LifeSteal and CritMulti in that order,
            // as Copy shows, so M1 has only Strength 3.
            gm.AllMonsters.Add(Enemy("M1", 1, 8, new Stats(3, 0, 0, 0, 0, 0, 0, 0, 0, 0), 3, 0));
            gm.AllMonsters.Add(Enemy("M2", 2, 14, new Stats(4, 2, 0, 2, 0, 0, 0, 0, 0, 0), 4, 1));
            gm.AllMonsters.Add(Enemy("M3", 3, 20, new Stats(5, 2, 0, 2, 2, 0, 0, 1, 0, 0), 6, 1));
            // M4 and M6 get an extra component after the shared setup, Cultist and BellDemon
            // respectively.
            gm.AllMonsters.Add(Enemy("M4", 4, 18, new Stats(4, 4, 0, 4, 0, 0, 0, 0, 0, 0), 8, 1, g => g.AddComponent<Cultist>()));
            gm.AllMonsters.Add(Enemy("M5", 6, 40, new Stats(8, 3, 0, 4, 4, 1, 0, 2, 0, 0), 10, 2));
            gm.AllMonsters.Add(Enemy("M6", 8, 45, new Stats(9, 4, 0, 6, 4, 0, 2, 2, 0, 0), 12, 2, g => g.AddComponent<BellDemon>()));
            // A boss costs more than any day's budget: it comes only on its own day (-1, -2, -3).
            gm.Boss1 = Enemy("Boss1", 30, 120, new Stats(10, 4, 0, 5, 6, 1, 0, 3, 0, 0), 20, 3);
            // LifeSteal is non-zero only for Boss2 (0.1) and Boss3 (0.15), and CritMulti is 0 for
            // every enemy here.
            gm.Boss2 = Enemy("Boss2", 40, 260, new Stats(16, 6, 0, 8, 8, 2, 3, 5, 0.1f, 0), 30, 4, g => g.AddComponent<Cultist>());
            gm.Boss3 = Enemy("Boss3", 50, 480, new Stats(24, 8, 0, 10, 10, 3, 5, 8, 0.15f, 0), 40, 6, g => g.AddComponent<BellDemon>());
            // The bosses are also appended to AllMonsters after M1 to M6, so the list holds nine
            // prefabs with the bosses last.
            gm.AllMonsters.AddRange(new[] { gm.Boss1, gm.Boss2, gm.Boss3 });
        }

        static GameObject Enemy(string name, int rating, float health, Stats stats, int villagers, int barricades, System.Action<GameObject> extra = null)
            => Unit(name, g =>
            {
                // Unit adds UnitAI before it calls this builder, so GetComponent finds it.
                var u = g.GetComponent<UnitAI>();
                u.ChallengeRating = rating;
                u.VillagersKilledInBattle = villagers;
                u.BarricadesDestroyed = barricades;
                u.UnitDeathSound = "DemonDeath";
                // Health and max health start equal, ModifedMonsterStats is a separate Stats built
                // from the base values, and ID gets a new Guid once per prefab build.
                u.ThisMonster = new Monster
                {
                    MonsterName = name, BaseMonsterStats = stats, ModifedMonsterStats = Copy(stats),
                    MonsterHealth = health, MonsterHealthMax = health, ID = System.Guid.NewGuid(),
                };
                // The extra action runs last, after UnitAI is filled in, so it sees the finished
                // unit.
                extra?.Invoke(g);
            });

        /// <summary>
        /// Copy passes the fields in constructor order; any change to that order must be made here
        /// too, or values land in the wrong stats.
        /// </summary>
        static Stats Copy(Stats s) => new Stats(s.Strength, s.Dexterity, s.Constitution, s.Luck, s.Endurance, s.Regeneration, s.SpikeDamage, s.Armor, s.LifeSteal, s.CritMulti);

        /// <summary>BasicPlayerUnitPrefab: a zombie; the BattleAreaController gives it its Monster at spawn.</summary>
        public static GameObject PlayerUnit() => Unit("BasicPlayerUnit", g =>
        {
            var u = g.GetComponent<UnitAI>();
            u.IsPlayerControlled = true;
            u.UnitDeathSound = "ZombieDeath";
            var w = g.AddComponent<EquipableWeapons>();
            // The weapons hang under the animated sprite, which Unit sets as SpriteAnimator before
            // build runs; all eight weapon objects are made here.
            var hand = u.SpriteAnimator.transform;
            w.Sword = Weapon("Sword", hand); w.SwordRare = Weapon("SwordRare", hand); w.SwordLegendary = Weapon("SwordLegendary", hand);
            w.Axe = Weapon("Axe", hand); w.HookedKnife = Weapon("HookedKnife", hand); w.Dagger = Weapon("Dagger", hand);
            w.Spear = Weapon("Spear", hand); w.Crossbow = Weapon("Crossbow", hand);
            // The four controllers are empty RuntimeAnimatorController objects told apart only by
            // name.
            w.SwordController = new RuntimeAnimatorController { name = "SwordController" };
            w.DaggerController = new RuntimeAnimatorController { name = "DaggerController" };
            w.SpearController = new RuntimeAnimatorController { name = "SpearController" };
            w.CrossbowController = new RuntimeAnimatorController { name = "CrossbowController" };
        });

        static GameObject Weapon(string name, Transform hand)
        {
            // Each weapon is a sprite named after itself, created inactive under the hand.
            var g = Kit.World(name, hand);
            g.AddComponent<SpriteRenderer>().sprite = Kit.Sprite(name);
            g.SetActive(false);
            return g;
        }

        /// <summary>A unit: UnitAI and collider on the root, the animated sprite (with the ragdoll body and the damage event),
        /// the health bar and the name above it, the death effect (off until the death).</summary>
        static GameObject Unit(string name, System.Action<GameObject> build) => Kit.Prefab(name, g =>
        {
            // The root carries UnitAI and a 1 by 2 collider, while the sprite child carries the
            // renderer, animator, DamageHelper and the Rigidbody2D that the ragdoll lists.
            var u = g.AddComponent<UnitAI>();
            g.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
            var sprite = Kit.World("Sprite", g.transform);
            sprite.AddComponent<SpriteRenderer>().sprite = Kit.Sprite(name);
            sprite.AddComponent<SpriteResolver>();
            u.SpriteAnimator = sprite.AddComponent<Animator>();
            sprite.AddComponent<DamageHelper>();
            var ragdoll = g.AddComponent<RagdollController>();
            ragdoll.ALLRigidBodies.Add(sprite.AddComponent<Rigidbody2D>());
            u.DeathController = ragdoll;

            // The health bar sits at 1.3 above the root and the name text at 1.6, just over it.
            var bar = Kit.Ui("HealthBar", g.transform, 0, 1.3f, 1, 0.15f);
            u.HealthBar = bar.AddComponent<HealthBar>();
            u.HealthBar.BGLayer = Kit.Image("BGLayer", bar.transform, 0, 0, 1, 0.15f);
            u.HealthBar.FGLayer = Kit.Image("FGLayer", bar.transform, 0, 0, 1, 0.15f);
            u.HealthBar.HealthNumber = Kit.Text("HealthNumber", bar.transform, "", 0, 0, 1, 0.15f);
            u.NameText = Kit.World("NameText", g.transform, 0, 1.6f).AddComponent<TextMeshPro>();
            // The death effect is a child particle system kept inactive.
            u.DeathFXPrefab = Kit.World("DeathFX", g.transform);
            u.DeathFXPrefab.AddComponent<ParticleSystem>();
            u.DeathFXPrefab.SetActive(false);
            // build runs after all shared parts exist, which is what lets Enemy and PlayerUnit
            // read UnitAI and SpriteAnimator.
            build(g);
        });
    }
}
