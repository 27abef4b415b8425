// The BlackSmith scene.
using UnityEngine;

namespace PraiseTheDead.Host
{
    public static partial class Scenes
    {
        static void BlackSmith()
        {
            Kit.Canvas("Canvas");
        }
    }
}
