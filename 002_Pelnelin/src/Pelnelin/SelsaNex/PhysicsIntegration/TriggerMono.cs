/*
 * Buffers the 3D colliders reported as entering or leaving this object's triggers, in arrival
 * order, until TriggerSystem copies them into one-frame events and clears both lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    public class TriggerMono : MonoBehaviour
    {
        [System.NonSerialized] public readonly List<Collider> enteredColliders = new List<Collider>();
        [System.NonSerialized] public readonly List<Collider> exitedColliders = new List<Collider>();

        public void OnTriggerEnter(Collider c)
        {
            enteredColliders.Add(c);
        }

        public void OnTriggerExit(Collider c)
        {
            exitedColliders.Add(c);
        }
    }
}
