/*
 * Buffers the 2D colliders reported as entering or leaving this object's triggers, in arrival
 * order, until TriggerSystem2D copies them into one-frame events and clears both lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    public class TriggerMono2D : MonoBehaviour
    {
        [System.NonSerialized] public readonly List<Collider2D> enteredColliders = new List<Collider2D>();
        [System.NonSerialized] public readonly List<Collider2D> exitedColliders = new List<Collider2D>();

        public void OnTriggerEnter2D(Collider2D c)
        {
            enteredColliders.Add(c);
        }

        public void OnTriggerExit2D(Collider2D c)
        {
            exitedColliders.Add(c);
        }
    }
}
