using Pelnelin.Ecs;
using ZenreLin.Utils;
using UnityEngine;

namespace TheGame.Unlock
{
    /// <summary>
    /// Timer and tilt start for the table reveal.
    /// </summary>
    public struct RevealTableComp : IComponent
    {
        //Movement
        public Timer timer;
        /// <summary>
        /// Tilt alpha at reveal start.
        /// </summary>
        public float tiltAlphaStart;

        //Scene
        public AsyncOperation sceneLoadingOperation;
        /// <summary>
        /// The table is to be revealed: its reveal effect plays once.
        /// </summary>
        public bool reveal;
    }
}
