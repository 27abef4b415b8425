// The Demonologist scene.
using UnityEngine;

namespace PraiseTheDead.Host
{
    public static partial class Scenes
    {
        static void Demonologist()
        {
            Kit.Canvas("Canvas");
        }
    }
}
