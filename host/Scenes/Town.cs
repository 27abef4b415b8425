// The Town scene.
using UnityEngine;

namespace PraiseTheDead.Host
{
    public static partial class Scenes
    {
        static void Town()
        {
            Kit.Canvas("Canvas");
        }
    }
}
