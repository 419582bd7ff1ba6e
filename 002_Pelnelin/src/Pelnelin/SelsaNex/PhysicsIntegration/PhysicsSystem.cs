using Pelnelin.Ecs;
using ZenreLin;
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    public class PhysicsSystem : Pelnelin.Ecs.System
    {
        public override void PreAwake()
        {
            // When a RigidbodyComp is reset, it fills comp.resetState from comp.rigidbody, so both
            // must be set before the reset.
            RigidbodyComp.CustomReset = (ref RigidbodyComp comp) => { comp.rbody.GetResetEntityState(comp.resetState); };
            // The world is stepped here, in the systems' FixedUpdate, and not by the engine too.
            Physics.autoSimulation = false;
        }

        public override void FixedUpdate()
        {
            // Steps 3D physics by hand with the game's fixed delta. For example, a delta of 0.02
            // advances the world by 20 ms on each FixedUpdate call.
            Physics.Simulate(DTime.fixedDeltaTime);
        }
    }
}
