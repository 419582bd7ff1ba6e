/*
 * Serializable customer setup: how long the customer waits, the dish and its icon, transforms for
 * money spawning, the mouth and the customer container, an eating particle prefab, and an array of
 * customer models.
 */
using System;
using Pelnelin;
using Pelnelin.Ecs;
using TheGame.Scripts.Dish;
using UnityEngine;

namespace TheGame.Scripts.Customer
{
    [Serializable]
    public struct CustomerComp : IComponent
    {
        /// <summary>
        /// NonSerialized, so the index is not read from the stored component data and starts at
        /// zero.
        /// </summary>
        [NonSerialized] public int customerIdx;
        public float waitDuration;
        public SpriteRenderer dishIcon;
        public Transform moneySpawnPos;
        public Transform mouthTransform;
        public GameObject eatingParticleEntityPrefab;
        public DishScriptable dish;
        public Transform customerContainerTransform;
        public CustomerModel[] customers;
    }

    /// <summary>Makes its entity a customer, as set in the Inspector.</summary>
    public class CustomerSerialized : Pelnelin.SelsaNex.SerializedComponent<CustomerComp>
    {
    }
}
