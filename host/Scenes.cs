// The scenes the game loads, built in code as the engine's scene files would hold them.
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;

namespace PraiseTheDead.Host
{
    public static partial class Scenes
    {
        public const string First = "Intro";

        public static void Register()
        {
            Engine.Scenes[First] = Intro;
            Engine.Scenes["MainMenu"] = MainMenu;
            // The game scenes, each in a file of its own under Scenes/.
            Engine.Scenes["Town"] = Town;
            Engine.Scenes["WorkSceneNew"] = WorkSceneNew;
            Engine.Scenes["BattleArea"] = BattleArea;
            Engine.Scenes["Church"] = Church;
            Engine.Scenes["Lab"] = Lab;
            Engine.Scenes["Bear"] = Bear;
            Engine.Scenes["BlackSmith"] = BlackSmith;
            Engine.Scenes["Demonologist"] = Demonologist;
            foreach (var name in Engine.Scenes.Keys.ToList())
            {
                var build = Engine.Scenes[name];
                Engine.Scenes[name] = () => { build(); Boot.Tooltips(); };
            }
        }

        static void Intro()
        {
            var canvas = Kit.Canvas("Canvas");
            var intro = canvas.AddComponent<IntroSceneController>();
            intro.PressAnyKey = Kit.Text("PressAnyKey", canvas.transform, "Press any key", 0, -300, 400).gameObject;
            Kit.Text("Title", canvas.transform, "Praise the Dead", 0, 200, 600);
        }
    }
}
