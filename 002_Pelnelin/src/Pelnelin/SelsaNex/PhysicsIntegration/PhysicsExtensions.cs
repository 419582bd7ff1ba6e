using Pelnelin.Ecs;
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    public static class PhysicsExtensions
    {
        /// <summary>
        /// The 3D version of the 2D lookup: the nearest ancestor entity with a rigidbody wins,
        /// otherwise the collider's own GameObjectEntity is used.
        /// </summary>
        public static Entity DalGetEntity(this Collider collider, bool searchParents = true)
        {
            // Starts at the parent, so the collider's own object is never found by this search.
            Transform target = searchParents ? collider.transform.parent : null;
            while (target != null)
            {
                // An ancestor whose rigidbody carries the collider, and which is an entity.
                if (target.GetComponent<Rigidbody>() != null && target.GetComponent<GameObjectEntity>() != null)
                    break;
                target = target.parent;
            }

            if (target != null)
            {
                return target.GetComponent<GameObjectEntity>().Entity;
            }

            // Throws if the collider has no GameObjectEntity and no entity ancestor.
            return collider.GetComponent<GameObjectEntity>().Entity;
        }

        /// <summary>
        /// Allocates a new array of exactly length items on each call. Use the NonAlloc form in hot
        /// paths.
        /// </summary>
        public static Entity[] DalGetEntities(this Collider[] colliders, int length, bool searchParents = true)
        {
            var entities = new Entity[length];
            colliders.DalGetEntitiesNonAlloc(length, entities, searchParents);
            return entities;
        }

        /// <summary>
        /// results must hold at least lenght items; later slots are left untouched.
        /// </summary>
        public static void DalGetEntitiesNonAlloc(this Collider[] colliders, int lenght, Entity[] results,
            bool searchParents = true)
        {
            for (int i = 0; i < lenght; i++)
            {
                results[i] = colliders[i].DalGetEntity(searchParents);
            }
        }
    }
}
