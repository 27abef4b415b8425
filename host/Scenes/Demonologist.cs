// The Demonologist scene: the tent (shelf, board, demonologist) slides in; demon parts are traded on the trade window.
using UnityEngine;

namespace PraiseTheDead.Host
{
    public static partial class Scenes
    {
        static void Demonologist()
        {
            Kit.Camera();
            var c = Kit.Canvas("Canvas").transform;
            var m = Kit.World("DemonologistManager").AddComponent<DemonologistManager>();
            // The shelf, board and demonologist are plain world sprites at x -6, 6 and 0.
            m.Shelf = TentSprite("Shelf", -6, 0);
            m.Board = TentSprite("Board", 6, 0);
            m.Demonologist = TentSprite("Demonologist", 0, 0);
            // The 3 by 4 collider gives the demonologist sprite an area the pointer can hit for
            // MouseOverCheck, which is handed the manager.
            m.Demonologist.AddComponent<BoxCollider2D>().size = new Vector2(3, 4);
            m.Demonologist.AddComponent<MouseOverCheck>().demonologistManager = m;
            m.PartsInventory = Slots.Inventory("PartsInventory", c, 0, 330, 10, 2);
            m.TradeWindow = Kit.Ui("TradeWindow", c, 0, 0, 1200, 500);
            var w = m.TradeWindow.transform;
            // The four trades fill the window's corners: Health and Damage at y 120, MaxZomb and
            // Gold at y -80, each pair at x -300 and 300.
            m.HealthInventory = DemonTrade(w, "Health", -300, 120, 4, DemonologistManager.AttributeType.Health, "1/2/3/4 parts: +2/5/8/12 HP");
            m.DamageInventory = DemonTrade(w, "Damage", 300, 120, 3, DemonologistManager.AttributeType.Damage, "1/2/3 parts: +1/2.5/5 damage");
            m.MaxZombInventory = DemonTrade(w, "MaxZomb", -300, -80, 5, DemonologistManager.AttributeType.Zombies, "5 parts: +1 zombie");
            m.GoldInventory = DemonTrade(w, "Gold", 300, -80, 3, DemonologistManager.AttributeType.Sell, "1/2/3 parts: +20/60/100 gold");
        }

        static GameObject TentSprite(string name, float x, float y)
        {
            var g = Kit.World(name, null, x, y);
            g.AddComponent<SpriteRenderer>().sprite = Kit.Sprite(name);
            return g;
        }

        static Inventory DemonTrade(Transform w, string name, float x, float y, int slots, DemonologistManager.AttributeType type, string table)
        {
            // Around each trade, the table text sits 55 above, the Trade button 250 to the right
            // and the slots 60 to the left; the table strings are labels only.
            Kit.Text(name + "Table", w, table, x, y + 55, 400);
            var t = Kit.Image(name + "Trade", w, x + 250, y, 100, 50).gameObject.AddComponent<TradeItems>();
            t.ThisTradeType = type;
            Kit.Text("Text", t.transform, "Trade", 0, 0, 100, 50);
            // The slot counts match the most parts each table lists: 4 for Health, 3 for Damage, 5
            // for MaxZomb and 3 for Gold.
            return Slots.Inventory(name + "Inventory", w, x - 60, y, slots, 1, 56);
        }
    }
}
