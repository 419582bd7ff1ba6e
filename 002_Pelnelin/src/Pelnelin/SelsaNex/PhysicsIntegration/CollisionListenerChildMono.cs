/*
 * Relays the collision enter and exit messages Unity sends to this object on to the assigned
 * CollisionListenerMono.
 */
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    public class CollisionListenerChildMono : MonoBehaviour
    {
        /// <summary>
        /// Must be set before any collision arrives, since each relay calls straight into it.
        /// </summary>
        public CollisionListenerMono collisionListenerMono;

        private void OnCollisionEnter(UnityEngine.Collision other)
        {
            collisionListenerMono.OnCollisionEnter(other);
        }

        private void OnCollisionExit(UnityEngine.Collision other)
        {
            collisionListenerMono.OnCollisionExit(other);
        }
    }
}
