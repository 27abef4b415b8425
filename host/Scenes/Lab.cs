// The Lab scene.
using UnityEngine;

namespace PraiseTheDead.Host
{
    public static partial class Scenes
    {
        static void Lab()
        {
            Kit.Canvas("Canvas");
        }
    }
}
