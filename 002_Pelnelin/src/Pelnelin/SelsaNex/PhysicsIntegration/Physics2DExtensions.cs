using Pelnelin.Ecs;
using UnityEngine;

namespace Pelnelin.SelsaNex.PhysicsIntegration
{
    public static class Physics2DExtensions
    {
        /// <summary>
        /// Finds the entity that owns a 2D collider. The nearest ancestor entity with a rigidbody
        /// wins; otherwise it uses the collider's own GameObjectEntity.
        /// </summary>
        public static Entity DalGetEntity(this Collider2D collider2D, bool searchParents = true)
        {
            // The search starts at the parent, not at the collider itself. With searchParents
            // false, it goes straight to the collider's own link.
            var target = searchParents ? collider2D.transform.parent : null;
            while (target != null)
            {
                // An ancestor whose rigidbody carries the collider, and which is an entity.
                if (target.GetComponent<Rigidbody2D>() != null && target.GetComponent<GameObjectEntity>() != null)
                    break;
                target = target.parent;
            }

            if (target != null)
            {
                return target.GetComponent<GameObjectEntity>().Entity;
            }

            return collider2D.GetComponent<GameObjectEntity>().Entity;
        }

        /// <summary>
        /// Only the first length colliders are read. For example, 3 hits in a 16-slot array with
        /// length 3 give 3 entities.
        /// </summary>
        public static Entity[] DalGetEntities(this Collider2D[] colliders2D, int length, bool searchParents = true)
        {
            var entities = new Entity[length];
            colliders2D.DalGetEntitiesNonAlloc(length, entities, searchParents);
            return entities;
        }

        /// <summary>
        /// results must hold at least lenght items. Slots after that are left as they were.
        /// </summary>
        public static void DalGetEntitiesNonAlloc(this Collider2D[] colliders2D, int lenght, Entity[] results,
            bool searchParents = true)
        {
            for (int i = 0; i < lenght; i++)
            {
                results[i] = colliders2D[i].DalGetEntity(searchParents);
            }
        }
    }
}
