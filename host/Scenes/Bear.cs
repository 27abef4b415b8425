// The Bear scene.
using UnityEngine;

namespace PraiseTheDead.Host
{
    public static partial class Scenes
    {
        static void Bear()
        {
            Kit.Canvas("Canvas");
        }
    }
}
