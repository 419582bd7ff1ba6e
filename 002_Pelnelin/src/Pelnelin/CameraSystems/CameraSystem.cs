/*
 * Places the follower camera from target entities: at start it pushes cameras back until marked
 * boxes are in view and snaps the follower camera to its follow poses, then each LateUpdate eases
 * it toward them. Start runs InitSeeBounds before InitTargetFollowCamPos. LateUpdate looks up the
 * follower camera again and applies follow-look, follow and look targets in that order, all
 * writing the same transform, so a later pass overrides or continues from what an earlier one set.
 * The only component state the system assigns is CamTargetFollowComp's camInitLocalRotation and
 * camOffset, through the ref parameters at start.
 */
using Pelnelin.Ecs;
using Pelnelin.SelsaNex.Components;
using UnityEngine;
using Pelnelin.SelsaNex;

namespace Pelnelin.CameraSystems
{
    public class CameraSystem : Ecs.System
    {
        /// <summary>
        /// The camera's entity. When several match, the last one visited becomes the camera.
        /// </summary>
        private readonly Filter<CameraComp, TransformComp> followerCameraFilter;
        /// <summary>
        /// Each entity here is pushed back by InitSeeBounds, once per see target.
        /// </summary>
        private readonly Filter<CameraComp, TransformComp> cameraFilter;
        private readonly Filter<CamTargetFollowLookComp, TransformComp> targetFollowLookFilter;
        private readonly Filter<CamTargetFollowComp, TransformComp> targetFollowFilter;
        private readonly Filter<CamTargetLookComp, TransformComp> targetLookFilter;
        private readonly Filter<CamTargetSeeComp, TransformComp> targetSeeFilter;

        /// <summary>
        /// Order matters: InitTargetFollowCamPos assigns the follower camera's position outright,
        /// so when a follow or follow-look target exists, any push InitSeeBounds gave that same
        /// transform is replaced.
        /// </summary>
        public override void Start()
        {
            InitSeeBounds();
            InitTargetFollowCamPos();
        }

        private void InitSeeBounds()
        {
            // One corner buffer shared by all see targets; each target refills both slots,
            // starting again at index 0.
            var controlPoints = new Vector3[2];
            var controlPointIdx = 0;
            targetSeeFilter.ForEach((ref CamTargetSeeComp camTargetSeeComp, ref TransformComp transformComp) =>
            {
                var center = camTargetSeeComp.offset + transformComp.transform.position;
                var halfSize = camTargetSeeComp.size * 0.5f;
                controlPointIdx = 0;
                controlPoints[controlPointIdx++] = center - halfSize;
                controlPoints[controlPointIdx++] = center + halfSize;

                // Planes come from each camera's current pose, so with several see targets each
                // push builds on the previous ones.
                cameraFilter.ForEach((ref CameraComp cameraComp, ref TransformComp camTransformComp) =>
                {
                    var min = Mathf.Infinity;
                    var planes = cameraComp.GetFrustumPlanes();

                    foreach (var plane in planes)
                    {
                        // min ends as the most negative signed corner distance over all six
                        // planes, negative meaning a corner lies behind that plane.
                        min = Mathf.Min(MinNecessaryMovement(plane, controlPoints), min);
                    }

                    // The sign is dropped and one unit of margin added, so the camera moves back
                    // by the absolute value plus 1 either way: min -2.5 gives 3.5, and min 4 (box
                    // fully inside) gives 5.
                    if (min < 0)
                    {
                        min = -min;
                    }
                    min += 1f;
                    // Movement is along world -z only, whichever way the camera faces.
                    camTransformComp.transform.position += new Vector3(0, 0, -min);
                });
            });
        }

        /// <summary>
        /// Only the two opposite box corners are tested, and the one further outside counts. The
        /// distance is signed, positive on the side the plane normal faces.
        /// </summary>
        private float MinNecessaryMovement(Plane plane, Vector3[] controlPoints)
        {
            // Reads only slots 0 and 1, which the caller fills before each call.
            var startPoint = controlPoints[0];
            var endPoint = controlPoints[1];
            return Mathf.Min(
                plane.GetDistanceToPoint(startPoint),
                plane.GetDistanceToPoint(endPoint));
        }
        private void InitTargetFollowCamPos()
        {
            // Stays null when followerCameraFilter matches nothing; then no camera is placed.
            Transform camTransform = null;
            followerCameraFilter.ForEach((ref CameraComp cameraComp, ref TransformComp transformComp) =>
            {
                camTransform = transformComp.transform;
            });

            if (camTransform == null)
            {
                return;
            }

            targetFollowFilter.ForEach((ref CamTargetFollowComp camTargetFollowComp, ref TransformComp targetTransformComp) =>
            {
                // Records the camera's local rotation at start so LateUpdate can hold it every
                // frame.
                camTargetFollowComp.camInitLocalRotation = camTransform.localRotation;
                camTargetFollowComp.camOffset = camTargetFollowComp.camInitLocalPos +
                    targetTransformComp.transform.position;
                // Snaps at once to the start pose; following starts from LateUpdate.
                camTransform.position = camTargetFollowComp.camOffset;
            });

            // Runs after the follow loop, so where both kinds exist the camera starts in the
            // follow-look pose.
            targetFollowLookFilter.ForEach((ref CamTargetFollowLookComp camTargetFollowLookComp, ref TransformComp targetTransformComp) =>
            {
                camTransform.position = camTargetFollowLookComp.camLocalPos + targetTransformComp.transform.position;
                camTransform.localRotation = camTargetFollowLookComp.camLocalRotation;
            });
        }

        /// <summary>
        /// Nothing is cached from Start: the camera is looked up on each call and skipped when none
        /// matches.
        /// </summary>
        public override void LateUpdate()
        {
            Transform camTransform = null;
            followerCameraFilter.ForEach((ref CameraComp cameraComp, ref TransformComp transformComp) =>
            {
                camTransform = transformComp.transform;
            });

            if (camTransform == null)
            {
                return;
            }

            targetFollowLookFilter.ForEach((ref CamTargetFollowLookComp camTargetFollowLookComp,
                ref TransformComp targetTransformComp) =>
            {
                var tp = targetTransformComp.transform.position;
                Vector3 localPos = camTargetFollowLookComp.camLocalPos;
                Quaternion localRotation = camTargetFollowLookComp.camLocalRotation;
                float camMinSpeed = camTargetFollowLookComp.camMinSpeed;
                float camExtraSpeedFromDistanceMultiplier = camTargetFollowLookComp.camExtraSpeedFromDistanceMultiplier;
                float camMinRotationSpeed = camTargetFollowLookComp.camMinRotationSpeed;
                float camExtraRotationSpeedDistanceMultiplier = camTargetFollowLookComp.camExtraRotationSpeedDistanceMultiplier;

                var dt = Time.deltaTime;
                var targetPos = localPos + tp;
                // Speed grows with the gap: camMinSpeed 3, multiplier 7 and a gap of 2 give 17
                // units/s, a step of 0.34 at dt 0.02; MoveTowards never overshoots, and at zero
                // gap the speed is camMinSpeed.
                var moveAmountPerSec = camMinSpeed + Vector3.Distance(camTransform.position, targetPos)
                    * camExtraSpeedFromDistanceMultiplier;
                camTransform.position = Vector3.MoveTowards(camTransform.position,
                    targetPos, dt * moveAmountPerSec);

                // Rotation eases the same way in degrees: an angle of 30, camMinRotationSpeed 6
                // and multiplier 7 give 216 degrees/s.
                camTransform.localRotation = Quaternion.RotateTowards(camTransform.localRotation,
                    localRotation, dt * (camMinRotationSpeed +
                    (Quaternion.Angle(localRotation, camTransform.localRotation)
                    * camExtraRotationSpeedDistanceMultiplier)));
            });

            // Runs after follow-look, so for the same camera its position step and fixed rotation
            // come last.
            targetFollowFilter.ForEach((ref CamTargetFollowComp camTargetFollowComp,
                ref TransformComp targetTransformComp) =>
            {
                var targetTransform = targetTransformComp.transform;
                var camInitPos = camTargetFollowComp.camInitLocalPos;
                var camInitRot = camTargetFollowComp.camInitLocalRotation;
                var camMinSpeed = camTargetFollowComp.camMinSpeed;
                var camExtraSpeedFromDistanceMultiplier = camTargetFollowComp.camExtraSpeedFromDistanceMultiplier;
                // The goal is camInitLocalPos plus the target position; the camera keeps the
                // rotation it started with.
                Vector3 targetPos = camInitPos + targetTransform.position;
                var dt = Time.deltaTime;
                var moveAmountPerSec = camMinSpeed + Vector3.Distance(camTransform.position, targetPos)
                     * camExtraSpeedFromDistanceMultiplier;
                camTransform.position = Vector3.MoveTowards(
                    camTransform.position, targetPos, dt * moveAmountPerSec);
                camTransform.localRotation = camInitRot;
            });

            // Runs last, turning from whatever rotation the earlier passes left toward the
            // target's own world rotation, not toward the direction of the target.
            targetLookFilter.ForEach((ref CamTargetLookComp camTargetLookComp,
                ref TransformComp targetTransformComp) =>
            {
                var targetTransform = targetTransformComp.transform;
                var dt = Time.deltaTime;
                var targetRotationSpeed = camTargetLookComp.camMinRotationSpeed +
                    (Quaternion.Angle(targetTransform.rotation, camTransform.rotation)
                    * camTargetLookComp.camExtraRotationSpeedDistanceMultiplier);
                camTransform.rotation = Quaternion.RotateTowards(
                    camTransform.rotation, targetTransform.rotation, dt * targetRotationSpeed);
            });
        }
    }
}
