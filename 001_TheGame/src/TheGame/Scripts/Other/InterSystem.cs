using Pelnelin.SelsaNex.Input;
using Pelnelin.Ecs;
using ZenreLin.Utils;
using TheGame.Scripts.Services.Ads;
using TheGame.Scripts.TestMode;
using UnityEngine;

namespace TheGame.Scripts.Other
{
    public class InterSystem : Pelnelin.Ecs.System
    {
        public Timer interTimer;
        public static bool resetInterTimer;

        private readonly Filter<JoystickListenerComp> playerInteractingFilter = default;
        private readonly TestStats testStats = TestStats.instance;
        
        /// <summary>
        /// The first inter comes after the remote config's first delay; resetInterTimer (set when
        /// a rewarded ad was watched) restarts the count with the interval after rewarded.
        /// </summary>
        public override void Start()
        {
            interTimer = new Timer { interval = RemoteConfigWrapper.FirstInterDelay };
            resetInterTimer = false;
        }

        public override void Update()
        {
            if (resetInterTimer)
            {
                interTimer = new Timer { interval = RemoteConfigWrapper.InterIntervalAfterRewarded };
                resetInterTimer = false;
            }

            var isMoving = false;
            playerInteractingFilter.ForEach(delegate(ref JoystickListenerComp joystickInputComp)
            {
                // The player counts as interacting only while the joystick is idle.
                isMoving |= joystickInputComp.parameters.joystick != null && Vector3.SqrMagnitude(joystickInputComp.parameters.joystick.Direction) > 0f;
            });

            // Time counts while the player stands, so no inter interrupts a walk. Fires each time
            // the timer elapses. If inters are disabled, AdService drops the request and the tick
            // is spent anyway.
            if (!isMoving && interTimer.Update(Time.deltaTime))
            {
                AdService.ShowInter(OnInterClosed, "Inter at " + testStats.Harvest);
            }
        }

        /// <summary>After an inter the next comes after the remote config's interval.</summary>
        private void OnInterClosed()
        {
            testStats.nInter++;
            interTimer = new Timer { interval = RemoteConfigWrapper.InterInterval };
        }
    }
}
