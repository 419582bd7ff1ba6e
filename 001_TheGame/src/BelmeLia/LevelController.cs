using Adjust;
using Pelnelin;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Input;
using Pelnelin.Ecs;
using PellaLin;
using BelmeLia.Extensions;
using BelmeLia.Services;
using DefaultNamespace;
using TheGame.Scripts.Haptic;
using TheGame.Scripts.Restaurant.EvolvePanel;
using TheGame.Scripts.StaffTabMechanics;
using TheGame.Scripts.Utilities;
using TheGame.UI;
using TheGame.Unlock;
using TheGame.Unlock.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace BelmeLia
{
    public class LevelController : EasyLevelController
    {
        public PrefabReferences prefabReferences;

        public override void OnInject()
        {
        }

        public override void AddSystems()
        {
        }

        /// <summary>
        /// Unity may not call this on mobile when the OS kills a backgrounded app.
        /// </summary>
        void OnApplicationQuit()
        {
        }

        /// <summary>
        /// const values are compiled into calling code, so renumbering a state needs every
        /// referencing assembly rebuilt.
        /// </summary>
        public static class States
        {

            /// <summary>
            /// States are compared as plain ints, so each value must stay unique.
            /// </summary>
            public const int Start = 0;
            public const int Game = 1;
            public const int Paused = 2;
            public const int LevelCompleted = 3;
            public const int LevelFailed = 4;

            /// <summary>
            /// readonly stops reassigning these arrays but not writing into their elements.
            /// </summary>
            public static readonly int[] All;
            public static readonly int[] AllButStart;
        }

        private class PauseHandler : Pelnelin.Ecs.System
        {
            readonly Filter<InputListenerComp> inputListenerFilter;
            readonly Filter<JoystickListenerComp> joystickListenerFilter;

            public override void Update()
            {
            }
        }

        private class UnPauseHandler : Pelnelin.Ecs.System
        {
            public override void Update()
            {
            }
        }
    }
}
