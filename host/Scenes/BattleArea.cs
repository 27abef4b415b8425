// The BattleArea scene: the field with its spawn points and camera, the spell bar, the speed controls, the loot and
// boss reward panels.
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

namespace PraiseTheDead.Host
{
    public static partial class Scenes
    {
        static void BattleArea()
        {
            // The camera controller gets the camera itself, a horizontal range of -2 to 2 and a
            // PostProcessVolume on the same object.
            var cam = Kit.Camera();
            var camera = cam.gameObject.AddComponent<CameraController>();
            camera.mainCamera = cam;
            camera.minX = -2;
            camera.maxX = 2;
            camera.postProcessVolume = cam.gameObject.AddComponent<PostProcessVolume>();
            // The player and enemy spawn points mirror each other at x -4 and 4 on y -1; they are
            // only tagged, not assigned to any field.
            Kit.World("SpawnPointPlayer", null, -4, -1).tag = "SpawnPointPlayer";
            Kit.World("SpawnPointEnemy", null, 4, -1).tag = "SpawnPointEnemy";

            var b = Kit.World("BattleAreaController").AddComponent<BattleAreaController>();
            // Each BattleArea build makes its own HUD prefab and player unit prefab for the
            // controller.
            b.GUIControllerPrefab = Hud.Prefab();
            b.CamContoller = camera;
            b.BasicPlayerUnitPrefab = Prefabs.PlayerUnit();
            // The damage, healing and spell-cast popups are all the same FloatText prefab under
            // different names.
            b.DamagePrefab = FloatText("DamagePopup");
            b.HealingPrefab = FloatText("HealingPopup");
            b.SpellCastPrefab = FloatText("SpellCast");
            b.FloatingGold = Kit.Prefab("FloatingGold", g =>
            {
                g.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("Gold");
                g.AddComponent<FloatingUIImage>();
            });
            // AntiStallFX is a prefab holding only a particle system.
            b.AntiStallFX = Kit.Prefab("AntiStallFX", g => g.AddComponent<ParticleSystem>());
            b.EnragedMaterial = new Material { name = "EnragedMaterial" };
            // SpellCastingFX is a scene object rather than a prefab, and it starts inactive.
            b.SpellCastingFX = Kit.World("SpellCastingFX").AddComponent<ParticleSystem>();
            b.SpellCastingFX.gameObject.SetActive(false);

            var c = Kit.Canvas("Canvas").transform;
            b.SpellGUIHolder = Kit.Ui("SpellGUIHolder", c, -160, -440, 440, 100);
            // Spell buttons are 100 wide on a 110 step, named Spell1, Spell2 and so on by Rows.
            b.SpellGUIHolder.AddComponent<Rows>().Set("Name", "Spell").Set("Step", new Vector2(110, 0));
            b.SpellGUIPrefab = Kit.Prefab("SpellGUIItem", g =>
            {
                ((RectTransform)g.transform).sizeDelta = new Vector2(100, 100);
                g.AddComponent<Image>();
                var item = g.AddComponent<SpellGUIItem>();
                item.SpellIcon = Kit.Image("SpellIcon", g.transform, 0, 0, 80, 80);
                // Each spell button's click calls SelectSpell on its own SpellGUIItem through a
                // persistent listener.
                g.AddComponent<Button>().onClick.AddPersistentListener(item, nameof(SpellGUIItem.SelectSpell));
            }, ui: true);
            b.SpellCharges = Kit.Text("SpellCharges", c, "", -300, -440, 100);
            // The spell icon ghost starts hidden.
            b.SpellIconGhost = Kit.Image("SpellIconGhost", c, 0, 0, 80, 80);
            b.SpellIconGhost.gameObject.SetActive(false);

            b.StartBattleButton = Kit.Button("StartBattle", c, b.StartAttack, "Start Battle", 0, -340, 220).gameObject;
            b.CombatSpeedText = Kit.Text("CombatSpeedText", c, "", 700, 380, 300);
            // The five speed buttons sit 70 apart from x 560 to 840: the outer two step the speed
            // by -1 or +1 through ChangeCombatSpeed, and the middle three set 1, 2 or 3 directly.
            Kit.Button("SpeedDown", c, () => b.ChangeCombatSpeed(-1), "-", 560, 330, 50);
            Kit.Button("Speed1", c, () => b.SetCombatSpeed(1), "1x", 630, 330, 60);
            Kit.Button("Speed2", c, () => b.SetCombatSpeed(2), "2x", 700, 330, 60);
            Kit.Button("Speed3", c, () => b.SetCombatSpeed(3), "3x", 770, 330, 60);
            Kit.Button("SpeedUp", c, () => b.ChangeCombatSpeed(1), "+", 840, 330, 50);
            b.CombatPaused = Kit.Text("CombatPaused", c, "Paused", 0, 300).gameObject;
            b.CombatPaused.SetActive(false);

            // The loot panel's three rewards sit at x -250, 0 and 250, for gold, relic and part.
            var loot = Kit.Image("LootPanel", c, 0, 0, 900, 600).gameObject.AddComponent<LootPanelController>();
            b.LootPanel = loot.gameObject;
            loot.GoldRewards = Kit.Ui("GoldRewards", loot.transform, -250, 50, 200, 200);
            loot.GoldRewards.AddComponent<GoldReward>().AutoWire();
            loot.RelicRewards = Reward("RelicRewards", loot.transform, 0);
            loot.PartRewards = Reward("PartRewards", loot.transform, 250);
            // The Continue button starts with empty text, and the panel keeps only its label,
            // through ContinueButtonText.
            loot.ContinueButtonText = Kit.Button("Continue", loot.transform, loot.ContinueToNexxtDay, "", 0, -220, 220).GetComponentInChildren<TextMeshProUGUI>();

            // The boss panel mirrors the loot panel, with three relic choices at the same x
            // positions, and its button starts as "Skip".
            var boss = Kit.Image("BossLootPanel", c, 0, 0, 900, 600).gameObject.AddComponent<BossRewardController>();
            b.BossLootPanel = boss.gameObject;
            boss.BossRelicReward1 = Reward("BossRelicReward1", boss.transform, -250);
            boss.BossRelicReward2 = Reward("BossRelicReward2", boss.transform, 0);
            boss.BossRelicReward3 = Reward("BossRelicReward3", boss.transform, 250);
            boss.ContinueButtonText = Kit.Button("BossContinue", boss.transform, boss.ContinueToNextDay, "Skip", 0, -220, 220).GetComponentInChildren<TextMeshProUGUI>();
        }

        static GameObject Reward(string name, Transform panel, float x)
        {
            // Every reward slot is a 200 by 200 area at y 50 carrying a LootReward.
            var g = Kit.Ui(name, panel, x, 50, 200, 200);
            g.AddComponent<LootReward>().AutoWire();
            return g;
        }

        /// <summary>A world text that jumps and fades (FloatingText on a TextMeshPro).</summary>
        static GameObject FloatText(string name) => Kit.Prefab(name, g =>
        {
            // These popups use TextMeshPro rather than TextMeshProUGUI because they live in the
            // world, not on a canvas.
            g.AddComponent<TextMeshPro>();
            g.AddComponent<FloatingText>();
        });
    }
}
