/*
 * Each LateUpdate, moves every child entity to a pose fixed relative to its parent, which is
 * another entity's TransformComp (ParentComp) or a plain Unity Transform (ParentTransformComp).
 * Both passes share Follow, which writes the child's world position and rotation directly instead
 * of parenting it in the hierarchy.
 */
using Pelnelin.Ecs;
using Pelnelin.SelsaNex.Components;
using UnityEngine;

namespace Pelnelin.SelsaNex.Parent
{
    /// <summary>
    /// Keeps each child at its local pose under its parent: the parent entity's transform
    /// (ParentComp) or a Unity transform (ParentTransformComp), after the other systems have moved
    /// things.
    /// </summary>
    public class ParentSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<ParentComp, TransformComp> parentFilter;
        private readonly Filter<ParentTransformComp, TransformComp> parentTransformFilter;

        public override void LateUpdate()
        {
            parentFilter.ForEach((ref ParentComp parentComp, ref TransformComp transformComp) =>
            {
                // A parent entity with no TransformComp leaves the child where it was for this
                // frame.
                if (parentComp.parentEntity.HasComponent<TransformComp>())
                    Follow(transformComp.transform, parentComp.parentEntity.GetComponent<TransformComp>().transform, parentComp.localPosition, parentComp.localRotation);
            });
            parentTransformFilter.ForEach((ref ParentTransformComp parentComp, ref TransformComp transformComp) =>
            {
                if (parentComp.parentTransform != null)
                    Follow(transformComp.transform, parentComp.parentTransform, parentComp.localPosition, parentComp.localRotation);
            });
        }

        private static void Follow(Transform child, Transform parent, Vector3 localPosition, Quaternion localRotation)
        {
            // TransformPoint applies the parent's scale: localPosition (1,0,0) under a parent
            // scaled 2 lands 2 units away.
            child.position = parent.TransformPoint(localPosition);
            child.rotation = parent.rotation * localRotation;
        }
    }
}
