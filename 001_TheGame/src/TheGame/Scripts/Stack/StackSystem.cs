using System.Linq;
using BelmeLia;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;
using Pelnelin.SelsaNex.SerializedComponents;
using UnityEngine;
using Ecs = Pelnelin.Ecs;

namespace TheGame.Scripts.Stack
{
    public class StackSystem : Ecs.System
    {
        private readonly Ecs.Filter<StackComp> stackFilter;
        private readonly Ecs.Filter<StackComp, GridPlacementComp, TransformComp> stackGridPlacementFilter;
        private readonly Ecs.Filter<StackInfoComp, TransformComp> stackedFilter;
        private readonly Ecs.Filter<MoveToStackComp, StackInfoComp, TransformComp> moveToStackFilter;

        private readonly Vector3[] formationPositionBuffer;
        private readonly Quaternion[] formationRotationBuffer;
        private readonly Vector3[] pathBuffer;

        public override void Update()
        {
            // Order matters. Stack targets are assigned first, then moves run, then settled items
            // follow their stack.
            stackGridPlacementFilter.For(UpdateStackInfo);
            moveToStackFilter.For(MoveToStack);
            stackedFilter.For(UpdateStackPos);
        }

        private void UpdateStackInfo(Ecs.Entity entity, ref StackComp stackComp,
            ref GridPlacementComp gridPlacementComp, ref TransformComp transformComp)
        {
            var nodeQueue = gridPlacementComp.placementNodeQueue;
            var stacking = stackComp.stackList;

            // Nothing to place when either the stack or the free nodes are empty.
            if (nodeQueue.Count == 0 || stacking.Count == 0)
                return;

            // Handles as many entries as the shorter of the two. Each node is dequeued and
            // enqueued again, so the queue keeps its size. With 5 nodes and 3 items, 3 nodes are
            // rotated.
            var offsetCount = Mathf.Min(nodeQueue.Count, stacking.Count);
            var startNode = nodeQueue.Peek();

            for (var i = 0; i < offsetCount; i++)
            {
                var currentNode = nodeQueue.Dequeue();
                var stackedEntity = stacking[i];
                ref var stackInfoComp = ref stackedEntity.Unbox<StackInfoComp>();

                if (stackInfoComp.hasTarget)
                {
                    nodeQueue.Enqueue(currentNode);
                    continue;
                }

                // GridPlacementComp is a struct, but this copy shares the same queue reference.
                // Enqueueing here puts the node back on the original queue.
                var stackingGridPlacementComp = gridPlacementComp;
                stackingGridPlacementComp.placementNodeQueue.Enqueue(currentNode);

                ref var moveToStackComp = ref stackedEntity.AddOrGetComponent<MoveToStackComp>();
                moveToStackComp.nodePosition = currentNode.position;

                // On first sight the item snaps straight to its node, because the control point is
                // the node itself, and only then allows movement. After that, moves curve through
                // the midpoint between the grid origin and the node.
                if (moveToStackComp.movingEnabled)
                {
                    moveToStackComp.controlPoint = (stackingGridPlacementComp.worldPosition +
                                                    moveToStackComp.nodePosition) * 0.5f;

                    stackInfoComp.hasTarget = true;
                }
                else
                {
                    moveToStackComp.controlPoint = moveToStackComp.nodePosition;
                    moveToStackComp.movingEnabled = true;
                }

                currentNode.isOccupied = true;

                // Adds the incline from the first node to the stack entity onto the incline
                // towards this node, both in degrees.
                var entityRotationPitch = entity.Unbox<TransformComp>().position.y - startNode.position.y;
                var entityRotationAngle = Mathf.Atan(entityRotationPitch /
                                                     Vector3.Distance(transformComp.position, startNode.position));
                entityRotationAngle *= Mathf.Rad2Deg;

                var stackEntityRotationPitch =
                    moveToStackComp.nodePosition.y - transformComp.position.y;
                var angle = Mathf.Atan2(stackEntityRotationPitch,
                    Vector3.Distance(moveToStackComp.nodePosition, transformComp.position));
                angle = angle * Mathf.Rad2Deg + entityRotationAngle;
                moveToStackComp.rotationAngle = angle;

                // Tilting is only switched on when the combined angle goes past the component's
                // threshold.
                moveToStackComp.rotationEnabled = moveToStackComp.rotationAngle >
                                                  moveToStackComp.rotationAngleThreshold;
            }
        }

        private static void MoveToStack(Ecs.Entity entity, ref MoveToStackComp moveToStackComp,
            ref StackInfoComp stackInfoComp, ref TransformComp transformComp)
        {
            var dimensions = entity.Unbox<ModelInfoComp>().boundaryVector;

            // The straight line towards the control point is sampled from 351 points, i = 350 down
            // to 0, in steps of 3/350. Each hit inside an obstacle box shortens the path to that
            // point, scaling movementDuration by i/350. Because i falls, the last hit is the one
            // nearest the start.
            const int checkNumber = 350;
            var checkDistanceStep = 3f / checkNumber;
            var checkDelayStep = moveToStackComp.movementDuration / (checkNumber);

            // The obstacle check runs only until the first catch.
            if (!stackInfoComp.isCaught)
            {
                for (var i = checkNumber; i >= 0; i--)
                {
                    var checkPosition = Vector3.Lerp(transformComp.position, moveToStackComp.controlPoint,
                        checkDistanceStep * i);

                    if (entity.Unbox<GroupComp>().Group.Any(groupEntity =>
                            groupEntity.Unbox<ObstacleInfoComp>().obstaclePosition.x <= checkPosition.x &&
                            groupEntity.Unbox<ObstacleInfoComp>().obstaclePosition.x + dimensions.x >= checkPosition.x &&
                            groupEntity.Unbox<ObstacleInfoComp>().obstaclePosition.y <= checkPosition.y &&
                            groupEntity.Unbox<ObstacleInfoComp>().obstaclePosition.y + dimensions.y >= checkPosition.y &&
                            groupEntity.Unbox<ObstacleInfoComp>().obstaclePosition.z <= checkPosition.z &&
                            groupEntity.Unbox<ObstacleInfoComp>().obstaclePosition.z + dimensions.z >=
                            checkPosition.z))
                    {
                        moveToStackComp.controlPoint = checkPosition;
                        stackInfoComp.isCaught = true;
                        moveToStackComp.movementDuration = checkDelayStep * i;
                    }
                }
            }

            moveToStackComp.timer += Time.deltaTime;

            if (moveToStackComp.rotationEnabled)
            {
                transformComp.eulerAngles.Set(-moveToStackComp.t * moveToStackComp.angleRatio *
                                              moveToStackComp.curve.RemappedEvaluate(moveToStackComp.rotationAngle),
                    transformComp.eulerAngles.y, transformComp.eulerAngles.z);
            }

            // Eases elapsed time over the duration with SmoothStep. The next line is a quadratic
            // Bezier through the control point.
            moveToStackComp.t = MathMapper.SmoothStep((float)moveToStackComp.timer /
                                                      moveToStackComp.movementDuration, 0, 1);
            transformComp.position = Vector3.Lerp(Vector3.Lerp(transformComp.position, moveToStackComp.controlPoint,
                    moveToStackComp.t),
                Vector3.Lerp(moveToStackComp.controlPoint, moveToStackComp.nodePosition, moveToStackComp.t),
                moveToStackComp.t);

            // Once the duration is over, the rotation is reset and hasTarget is cleared, so
            // UpdateStackPos takes over from the next frame.
            if (moveToStackComp.timer >= moveToStackComp.movementDuration)
            {
                transformComp.rotation = Quaternion.identity;

                stackInfoComp.hasTarget = false;

                entity.RemoveComponent<MoveToStackComp>();
            }
        }

        private static void UpdateStackPos(ref StackInfoComp stackInfoComp, ref TransformComp transformComp)
        {
            // Items still moving are left to MoveToStack.
            if (!stackInfoComp.hasTarget)
            {
                transformComp.position = Vector3.Lerp(stackInfoComp.currentPos,
                    stackInfoComp.currentPos + stackInfoComp.offset,
                    stackInfoComp.yOffsetHelper);
            }
        }
    }
}
