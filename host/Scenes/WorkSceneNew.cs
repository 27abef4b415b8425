// The WorkSceneNew scene.
using UnityEngine;

namespace PraiseTheDead.Host
{
    public static partial class Scenes
    {
        static void WorkSceneNew()
        {
            Kit.Canvas("Canvas");
        }
    }
}
