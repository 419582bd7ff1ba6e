/*
 * Relays the 3D trigger enter and exit messages Unity sends to this object on to the assigned
 * TriggerMono.
 */
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    public class TriggerChildMono : MonoBehaviour
    {
        public TriggerMono triggerMono;

        private void OnTriggerEnter(Collider c)
        {
            triggerMono.OnTriggerEnter(c);
        }

        private void OnTriggerExit(Collider c)
        {
            triggerMono.OnTriggerExit(c);
        }
    }
}
