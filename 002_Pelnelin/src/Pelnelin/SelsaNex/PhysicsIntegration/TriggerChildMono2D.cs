/*
 * Relays the 2D trigger enter and exit messages Unity sends to this object on to the assigned
 * TriggerMono2D.
 */
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    public class TriggerChildMono2D : MonoBehaviour
    {
        public TriggerMono2D triggerMono;

        private void OnTriggerEnter2D(Collider2D c)
        {
            triggerMono.OnTriggerEnter2D(c);
        }

        private void OnTriggerExit2D(Collider2D c)
        {
            triggerMono.OnTriggerExit2D(c);
        }
    }
}
