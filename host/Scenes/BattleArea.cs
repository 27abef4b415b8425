// The BattleArea scene.
using UnityEngine;

namespace PraiseTheDead.Host
{
    public static partial class Scenes
    {
        static void BattleArea()
        {
            Kit.Canvas("Canvas");
        }
    }
}
