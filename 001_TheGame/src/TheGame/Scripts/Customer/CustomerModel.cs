/*
 * Groups a customer's scene object, its animator and the spawn point for eating particles, so the
 * inspector can set them together.
 */
using Pelnelin.Ecs;
using TheGame.Scripts.Interaction;
using UnityEngine;

namespace TheGame.Scripts.Customer
{
    [System.Serializable]
    public struct CustomerModel
    {
        public GameObject customer;
        public Animator customerAnimator;
        public Transform eatingParticleSpawnPos;
    }
}
