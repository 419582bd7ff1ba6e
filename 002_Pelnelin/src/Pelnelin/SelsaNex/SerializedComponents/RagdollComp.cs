/*
 * Component that switches on a ragdoll object and copies the pose of its bones and rigidbodies
 * onto paired ref transforms. It can also push the first rigidbody with a force. The source and
 * ref arrays are matched by index, so each pair needs the same order and at least as many refs as
 * sources.
 */
using System;
using UnityEngine;
using Pelnelin.Ecs;
using ZenreLin;

namespace Pelnelin.SelsaNex.SerializedComponents
{
    [System.Serializable]
    public struct RagdollComp : IComponent, IOnInspectorGUI
    {
        public GameObject ragdollGameObject;
        public Transform[] ragdollBoneTransforms;
        public Transform[] ragdollBoneTransformRefs;
        public Rigidbody[] ragdollRigidbodies;
        public Transform[] ragdollRigidbodyRefs;

        /// <summary>
        /// Both loops run to the source array length, so a shorter ref array throws
        /// IndexOutOfRangeException. Rigidbody has no scale, so for rigidbodies the scale comes
        /// from the rigidbody's transform while position and rotation come from the body itself.
        /// </summary>
        void SyncTransforms()
        {
            int count = ragdollBoneTransforms.Length;
            for (int i = 0; i < count; i++)
            {
                var srcBone = ragdollBoneTransforms[i];
                var dstBone = ragdollBoneTransformRefs[i];

                dstBone.position = srcBone.position;
                dstBone.rotation = srcBone.rotation;
                dstBone.localScale = srcBone.localScale;
            }

            count = ragdollRigidbodies.Length;
            for (int i = 0; i < count; i++)
            {
                var srcRigi = ragdollRigidbodies[i];
                var dstRef = ragdollRigidbodyRefs[i];

                dstRef.position = srcRigi.position;
                dstRef.rotation = srcRigi.rotation;
                dstRef.localScale = srcRigi.transform.localScale;
            }
        }

        public void Activate()
        {
            // The object is activated before the sync, so the ref transforms are updated while the
            // ragdoll is active.
            ragdollGameObject.SetActive(true);
            SyncTransforms();
        }

        public void Activate(Vector3 force, ForceMode forceMode = ForceMode.VelocityChange)
        {
            // Applies the force at the first rigidbody's own position, which adds no torque from
            // an offset.
            Activate(ragdollRigidbodies[0].position, force, forceMode);
        }

        /// <summary>
        /// Only ragdollRigidbodies[0] receives the force, so the array must not be empty. A
        /// position away from the body's center of mass also adds torque. The default
        /// VelocityChange ignores mass, so the force acts as a direct change in velocity.
        /// </summary>
        public void Activate(Vector3 pos, Vector3 force, ForceMode forceMode = ForceMode.VelocityChange)
        {
            Activate();

            var rb = ragdollRigidbodies[0];
            rb.AddForceAtPosition(force, pos, forceMode);

        }

        public void OnInspectorGUI()
        {

        }
    }
}
