// The Church scene.
using UnityEngine;

namespace PraiseTheDead.Host
{
    public static partial class Scenes
    {
        static void Church()
        {
            Kit.Canvas("Canvas");
        }
    }
}
