/*
 * Authoring component that copies its ragdoll object and bone and rigidbody arrays into a
 * RagdollComp when converted.
 */
using Pelnelin.Ecs;
using ZenreLin;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex.SerializedComponents;
using UnityEngine;

namespace Pelnelin.SelsaNex.SerializedComponents
{
    public class RagdollSerialized : SerializedComponent<RagdollComp>
    {
        public GameObject originalGameObject;
        [Layer]
        public int ragdollLayer;
        public GameObject ragdollGameObject;
        public Transform[] ragdollBoneTransformRefs;
        public Transform[] ragdollBoneTransforms;
        public Rigidbody[] ragdollRigidbodies;
        public Transform[] ragdollRigidbodyRefs;
        public float headRadiusScale = 1.25f;

        /// <summary>
        /// The arrays are passed by reference, so this object and the component share them.
        /// RagdollComp pairs each array with its ref array by index, so the arrays must match in
        /// length and order.
        /// </summary>
        public override object GetComponentData(World world) => new RagdollComp
        {
            ragdollGameObject = ragdollGameObject,
            ragdollBoneTransforms = ragdollBoneTransforms,
            ragdollBoneTransformRefs = ragdollBoneTransformRefs,
            ragdollRigidbodies = ragdollRigidbodies,
            ragdollRigidbodyRefs = ragdollRigidbodyRefs
        };
    }
}
