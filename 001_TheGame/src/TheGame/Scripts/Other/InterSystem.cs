using Pelnelin.SelsaNex.Input;
using Pelnelin.Ecs;
using ZenreLin;
using TheGame.Scripts.Services.Ads;
using TheGame.Scripts.Interaction;
using TheGame.Scripts.Stack;
using TheGame.Scripts.TestMode;
using UnityEngine;

namespace TheGame.Scripts.Other
{
    public class InterSystem : Pelnelin.Ecs.System
    {
        public Timer interTimer;
        public static bool resetInterTimer;

        private readonly Filter<JoystickListenerComp, InteractionComp> playerInteractingFilter = default;
        private readonly TestStats testStats = TestStats.instance;
        
        /// <summary>
        /// The interval comes from the EditorLog settings. resetInterTimer is only set here, not
        /// read.
        /// </summary>
        public override void Start()
        {
            interTimer.interval = EditorLog.Instance.interInterval;
            resetInterTimer = true;
        }

        public override void Update()
        {
            // Fires each time the timer elapses. If inters are disabled, AdService drops the
            // request and the tick is spent anyway.
            if (interTimer.Update(frame))
            {
                AdService.ShowInter(OnInterClosed, "Inter at " + testStats.Harvest);
            }

            playerInteractingFilter.Iterate(delegate(ref JoystickListenerComp joystickInputComp, ref InteractionComp interactionComp)
            {
                // The player counts as interacting only while the joystick is idle.
                var isMoving = Vector3.SqrMagnitude(joystickInputComp.parameters.joystick.Direction) > 0f;
                interactionComp.isPlayerInteracting = !isMoving;
            });
        }

        private void OnInterClosed()
        {
            
        }
    }
}
