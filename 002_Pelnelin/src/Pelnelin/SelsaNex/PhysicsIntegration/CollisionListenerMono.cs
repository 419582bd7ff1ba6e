/*
 * Buffers the Collision objects Unity reports on this object, in arrival order, until
 * CollisionSystem copies them into one-frame events and clears both lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    public class CollisionListenerMono : MonoBehaviour
    {
        /// <summary>
        /// Readonly, so the same list instance is filled and then cleared each frame.
        /// </summary>
        [System.NonSerialized] public readonly List<UnityEngine.Collision> onCollisionEnter = new List<UnityEngine.Collision>();
        [System.NonSerialized] public readonly List<UnityEngine.Collision> onCollisionExit = new List<UnityEngine.Collision>();

        public void OnCollisionEnter(UnityEngine.Collision c)
        {
            onCollisionEnter.Add(c);
        }

        public void OnCollisionExit(UnityEngine.Collision c)
        {
            onCollisionExit.Add(c);
        }
    }
}
