/*
 * Handles picking up, holding and dropping items for characters. When grabbing starts, the carried
 * entity loses GrabbableComp; if nothing is carried yet, an empty entity is created along with a
 * legacy clip whose y curve is kept on the character. When dropping, a carryable item gets a
 * NavMesh landing spot, a path sampled into 0.5-unit points split into chunks of MaxPathLenght - 2
 * source corners, and a JumpToCarryPosComp that moves it along them; impulse items get launch
 * values, and other items become grabbable again. Every carried item is snapped to its grabber's
 * carry point each frame and plays the character's clip. Jumping items advance through the chunks
 * by chunk index currentFrameData1 and point index currentFrameData2; at the end they regain
 * CarryableComp, drop their carry components and, over a surface, trigger the shopkeeper dialog
 * and dish action.
 */
using System.Collections.Generic;
using ZenreLin.Extension;
using ZenreLin.Utils;
using Pelnelin.Ecs;
using ZenreLin.Messaging;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;
using TheGame.Scripts.Character;
using TheGame.Scripts.Cut;
using TheGame.Scripts.Interaction;
using UnityEngine;
using UnityEngine.AI;
using RaycastHit = UnityEngine.RaycastHit;

namespace TheGame.Scripts.CarrySystem
{
    public class CarrySystem : Pelnelin.Ecs.System
    {
        readonly Filter<CarryComp, CharacterComp, TransformComp> carryFilter;
        /// <summary>
        /// Every held item, including items in the middle of a jump; each is placed on its
        /// grabber's carry point every frame.
        /// </summary>
        readonly Filter<CarriedComp, TransformComp> carriedFilter;
        /// <summary>
        /// Items flying to a drop spot. They keep CarriedComp until they land.
        /// </summary>
        readonly Filter<JumpToCarryPosComp, CarriedComp, TransformComp> jumpToCarryFilter;
        
        //  Tuning variables
        private const float JumpHeight = 3f;
        /// <summary>
        /// Upper bound on written points per chunk. Each chunk spans MaxPathLenght - 2 = 126
        /// corners of the source path.
        /// </summary>
        public const int MaxPathLenght = 128;
        /// <summary>
        /// Spacing, in world units, of the points sampled along each path segment.
        /// </summary>
        private const float SampleLenght = 0.5f;
        
        public override void Update()
        {
            carryFilter.ForEachComponent((ref CarryComp carryComp,
                ref CharacterComp characterComp,
                ref TransformComp transformComp) =>
            {
                if (characterComp.grabbing)
                {
                    // While held, the item is no longer grabbable.
                    if (carryComp.current.HasComponent<GrabbableComp>())
                    {
                        carryComp.current.DelComponent<GrabbableComp>();
                    }

                    // With nothing carried (IsNull), an empty entity with a transform is created
                    // to hold, and a pickup animation is built for the character.
                    if (carryComp.current.IsNull())
                    {
                        carryComp.current =
                            this.world.NewEmptyEntityWithTransform();

                        UnityEngine.Animation curve = new UnityEngine.Animation();
                        // A legacy clip in ClampForever mode holds its last pose after playing.
                        // Its bounds are centred on the character with size 3.
                        curve.AddClip(
                            new AnimationClip()
                            {
                                legacy = true,
                                wrapMode = WrapMode.ClampForever,
                                name = "CarryClip",
                                localBounds = new Bounds(
                                    transformComp.transform.position,
                                    Vector3.one * 3)
                            }, "CarryClip");
                        // The y curve eases from -2 at time 0 to 2 at 0.25 s. The first key's out
                        // weight and the last key's in weight are then set to 0.5.
                        UnityEngine.AnimationCurve yCurve =
                            UnityEngine.AnimationCurve.EaseInOut(0f, -2,
                                .25f, 2f);
                        Keyframe tempKey = yCurve[0];
                        tempKey.outWeight = .5f;
                        yCurve.MoveKey(0, tempKey);
                        yCurve.MoveKey(1, yCurve[1]);
                        tempKey = yCurve[yCurve.length - 1];
                        tempKey.inWeight = .5f;
                        yCurve.MoveKey(yCurve.length - 1, tempKey);

                        // Binds the curve to m_LocalPosition.y of the Transform at relative path
                        // root.
                        curve.clip.SetCurve(
                            "root",
                            typeof(Transform), "m_LocalPosition.y", yCurve);
                        // Stored on the character. The carried-item pass plays and samples this
                        // clip every frame until a drop sets it back to null.
                        characterComp.curvable = curve;

                        carryComp.current.AddComponent<CarriedComp>().grabber =
                            carryComp.current;
                    }
                    else
                    {
                        // When something is already carried, grabbing removes its CarriedComp.
                        carryComp.current.DelComponent<CarriedComp>();
                    }
                }
                
                if (characterComp.dropping)
                {
                    // A drop needs an existing item that still has CarriedComp. Otherwise the
                    // lambda returns for this character, so curvable is also kept.
                    if (carryComp.current.IsNull() ||
                        carryComp.current.HasComponent<CarriedComp>() == false)
                        return;
                    
                    // Carryable items fly to a NavMesh spot chosen below; the other two branches
                    // release the item at once.
                    if (carryComp.current.HasComponent<CarryableComp>())
                    {
                        NavMeshPath navPath = new NavMeshPath();
                        NavMeshHit hit;
                        NavMesh.SamplePosition(transformComp.transform.position, out hit,
                            1, NavMesh.AllAreas);

                        float minDistance = float.MaxValue;
                        Vector3 position = Vector3.zero;

                        // The drop direction is the last viewed direction flattened to the ground,
                        // falling back to the character's forward when that is zero.
                        Vector3 direction = characterComp.lastDirViewed;
                        direction.y = 0;
                        direction = direction.normalized;
                        if (direction == Vector3.zero)
                        {
                            direction = transformComp.transform.forward;
                        }

                        // Two candidates, i = 1 and 2: one unit along the direction plus i units
                        // along Cross(direction, up). For direction (0,0,1) the side vector is
                        // (-1,0,0), giving offsets (-1,0,1) and (-2,0,1) from the character.
                        for (int i = 1; i < 3;
                            i++)
                        {
                            NavMeshPath tempPath = new NavMeshPath();
                            Vector3 newPosition = transformComp.transform.position +
                                                  direction +
                                                  (Vector3.Cross(direction,
                                                      Vector3.up) * i);

                            // Candidates are scored by the NavMesh path length from the nearest
                            // NavMesh point within 200 units, plus the straight gap from that
                            // point to the candidate. An incomplete path multiplies the score by
                            // 15.
                            if (NavMesh.SamplePosition(newPosition, out hit,
                                    200f,
                                    NavMesh.AllAreas) &&
                                NavMesh.CalculatePath(
                                    hit.position, newPosition,
                                    NavMesh.AllAreas, tempPath))
                            {
                                // Sums corner-to-corner lengths. A path with a single corner
                                // counts the distance from the sampled point to that corner
                                // instead.
                                float lenght = 0;
                                if (tempPath.corners.Length > 1)
                                {
                                    for (int c = 1;
                                        c <
                                        tempPath.corners.Length;
                                        c++)
                                    {
                                        lenght += Vector3.Distance(
                                            tempPath.corners[c - 1],
                                            tempPath.corners[c]);
                                    }
                                }
                                else if (tempPath.corners.Length > 0)
                                {
                                    lenght += Vector3.Distance(
                                        hit.position,
                                        tempPath.corners[0]);
                                }

                                // Example: corners 2 apart plus a 0.5 gap score 2.5. If the path
                                // is partial, the score becomes 37.5, so a complete candidate
                                // scoring less wins.
                                lenght += Vector3.Distance(hit.position,
                                    newPosition);

                                if (hit.hit == false)
                                    lenght *= 15;
                                if (tempPath.status !=
                                    NavMeshPathStatus.PathComplete)
                                    lenght *= 15;

                                // Only a strictly smaller score replaces the best, so on a tie the
                                // first candidate (i = 1) is kept.
                                if (minDistance > lenght)
                                {
                                    minDistance = lenght;
                                    navPath = tempPath;
                                    position = newPosition;
                                }
                            }
                            else if (hit.hit)
                            {
                                // When the NavMesh sample succeeds but CalculatePath does not, a
                                // point one step back from the sampled point is dropped to the
                                // ground: first by a ray down from height 10, then by a ray up
                                // from height 9. If both miss, it takes the character's height.
                                Vector3 finalPos =
                                    hit.position - direction;
                                finalPos.y = 10;

                                RaycastHit raycastHit;
                                if (Physics.Raycast(finalPos,
                                        Vector3.down, out raycastHit,
                                        200f) ||
                                    Physics.Raycast(finalPos + Vector3.down,
                                        Vector3.up, out raycastHit,
                                        200f))
                                {
                                    finalPos = raycastHit.point;
                                }
                                else
                                {
                                    finalPos.y = transformComp.transform.position.y;
                                }

                                // This candidate is scored the same way, measured from that ground
                                // point and with no extra NavMesh check.
                                float lenght = 0;
                                if (tempPath.corners.Length > 1)
                                {
                                    for (int c = 1;
                                        c <
                                        tempPath.corners.Length;
                                        c++)
                                    {
                                        lenght += Vector3.Distance(
                                            tempPath.corners[c - 1],
                                            tempPath.corners[c]);
                                    }
                                }
                                else if (tempPath.corners.Length > 0)
                                {
                                    lenght += Vector3.Distance(
                                        finalPos,
                                        tempPath.corners[0]);
                                }

                                lenght += Vector3.Distance(finalPos,
                                    newPosition);

                                if (tempPath.status !=
                                    NavMeshPathStatus.PathComplete)
                                    lenght *= 15;

                                if (minDistance > lenght)
                                {
                                    minDistance = lenght;
                                    navPath = tempPath;
                                    position = newPosition;
                                }
                            }
                        }

                        // The winner is snapped to the NavMesh within 2 units and moved one unit
                        // back against the character's forward. If no candidate scored, position
                        // is still Vector3.zero and navPath is still the empty path.
                        NavMesh.SamplePosition(position, out hit,
                            2f, NavMesh.AllAreas);
                        hit.position +=
                            -transformComp.transform.forward;

                        // The jump component goes on the item itself. Its last carrier is the
                        // grabber recorded in the item's CarriedComp.
                        ref JumpToCarryPosComp jumpToCarryPosComp =
                            ref carryComp.current.AddComponent<
                                JumpToCarryPosComp>();
                        jumpToCarryPosComp.lastCarrier =
                            carryComp.current.GetComponent<CarriedComp>()
                                .grabber;
                        // Both indices start at 0: currentFrameData1 is the chunk index and
                        // currentFrameData2 the point index within it, as the jump pass reads
                        // them.
                        jumpToCarryPosComp.currentFrameData1 = 0;
                        jumpToCarryPosComp.currentFrameData2 = 0;

                        // The path starts one unit above the character along its up axis.
                        Vector3 spawnPosition =
                            transformComp.transform.position +
                            transformComp.transform.up;

                        List<NavMeshPath> paths = new List<NavMeshPath>();
                        List<Vector3> positions = new List<Vector3>();
                        // The chunk count is ceil(corners / 126), using float division: 10 corners
                        // give 1 chunk and 130 give 2.
                        for (int i = 0; i <
                                        Mathf.CeilToInt(navPath.corners.Length /
                                                        (MaxPathLenght -
                                                         2f)); i++)
                        {
                            paths.Add(new NavMeshPath());

                            // Chunk i covers source corners from 126·i up to, but not including,
                            // 126·(i+1). The loop also stops one short of the last corner, because
                            // each step reads corner j + 1.
                            int nextChunkData =
                                (i + 1) * (MaxPathLenght - 2);
                            int sampledPosition = 0;
                            for (int j = (MaxPathLenght - 2) * i;
                                j < nextChunkData &&
                                j + 1 < navPath.corners.Length; j++)
                            {
                                // At a chunk's first corner, if the spawn position is more than
                                // 0.5 from it, a path from spawn to that corner is prepended. Each
                                // of its corners adds JumpHeight, 3, to the jump length.
                                if (j == (MaxPathLenght - 2) * i)
                                {
                                    NavMeshPath startPath = new NavMeshPath();

                                    Vector3 initPos = spawnPosition;
                                    if (Vector3.Distance(initPos,
                                            navPath.corners[j]) > .5f)
                                    {
                                        NavMesh.CalculatePath(initPos,
                                            navPath.corners[j],
                                            NavMesh.AllAreas,
                                            startPath);

                                        jumpToCarryPosComp
                                                .jumpLenghtInFrames +=
                                            startPath.corners.Length *
                                            JumpHeight;
                                        for (int c = 0;
                                            c < startPath.corners.Length;
                                            c++)
                                        {
                                            paths[i].corners[c] =
                                                startPath.corners[c];
                                        }

                                        // The prepended corners advance the write index, so
                                        // sampled points are written after them.
                                        sampledPosition +=
                                            startPath.corners.Length;
                                    }
                                }

                                float distanceBetweenCorners =
                                    Vector3.Distance(navPath.corners[j],
                                        navPath.corners[j + 1]);

                                // Points are placed every SampleLenght along segment j while they
                                // fit inside it and the chunk has room. A 1.2-unit segment gets
                                // points at 0.5 and 1.0.
                                int k = 0;
                                while ((k + 1) * SampleLenght <=
                                       distanceBetweenCorners &&
                                       sampledPosition < MaxPathLenght)
                                {
                                    Vector3 newPosition = navPath.corners[j] +
                                                          (navPath
                                                               .corners[j + 1] -
                                                           navPath.corners[j])
                                                          .normalized *
                                                          ((k + 1) *
                                                              SampleLenght);

                                    paths[i].corners[
                                            sampledPosition] =
                                        newPosition;

                                    sampledPosition++;

                                    // On the first sample of a chunk's last segment, when another
                                    // chunk follows, the boundary corner is written here and also
                                    // becomes the next chunk's first point, with this sample as
                                    // its second; sampledPosition is then set to 2.
                                    if (j == nextChunkData - 1 &&
                                        k == 0 &&
                                        i < Mathf.CeilToInt(
                                            navPath.corners.Length /
                                            (MaxPathLenght - 2f)) - 1)
                                    {
                                        paths[i].corners[
                                                sampledPosition] =
                                            navPath.corners
                                                [nextChunkData];

                                        paths[i + 1].corners[0] =
                                            navPath.corners[
                                                nextChunkData];
                                        paths[i + 1].corners[1] =
                                            newPosition;

                                        sampledPosition = 2;
                                    }
                                    else if (j == navPath.corners.Length - 2 &&
                                             (k + 1) * SampleLenght >
                                             distanceBetweenCorners)
                                    {
                                        paths[i].corners[
                                                sampledPosition] =
                                            hit.position;
                                    }

                                    k++;
                                }

                                // After the last segment is sampled, the landing point is written
                                // when one more step would pass it and the chunk still has room.
                                if (j == navPath.corners.Length - 2 &&
                                    (k + 1) * SampleLenght >
                                    Vector3.Distance(
                                        navPath.corners[j],
                                        hit.position) &&
                                    sampledPosition < MaxPathLenght)
                                {
                                    paths[i].corners[
                                            sampledPosition] =
                                        hit.position;
                                }
                            }
                        }

                        // The chunk list and its count are stored together; the jump pass uses
                        // navPathCount as its bound.
                        jumpToCarryPosComp.navPaths = paths;

                        jumpToCarryPosComp.navPathCount =
                            paths.Count;

                        // The first chunk's points each count three frames and later chunks one
                        // frame each, which sets how long the item flies before it is snapped to
                        // the end. With no path at all the item is snapped to the end at once.
                        if (jumpToCarryPosComp.navPathCount > 0)
                            jumpToCarryPosComp.jumpLenghtInFrames +=
                                jumpToCarryPosComp.navPaths[0].corners.Length *
                                JumpHeight;

                        // Example: chunks of 40 and 20 points give 40 × 3 + 20 = 140 frames, plus
                        // 3 for each prepended start corner.
                        for (int i = 1;
                            i < jumpToCarryPosComp.navPathCount;
                            i++)
                        {
                            jumpToCarryPosComp.jumpLenghtInFrames +=
                                jumpToCarryPosComp.navPaths[i].corners.Length;
                        }
                        // CarriedComp stays on for the jump, which takes it off when the item lands.
                    }
                    else if (carryComp.current.HasComponent<
                        ApplyImpulseForwardComp>())
                    {
                        // Impulse items skip the jump: they are released in this frame with
                        // forwardSpeed 10 and impulseMultiplier 300 set.
                        carryComp.current.DelComponent<CarriedComp>();

                        carryComp.current.GetComponent<ApplyImpulseForwardComp>().forwardSpeed =
                            10f;
                        carryComp.current.GetComponent<ApplyImpulseForwardComp>().impulseMultiplier =
                            300f;
                    }
                    else
                    {
                        // Any other item is simply let go and turned from a carryable back into a
                        // grabbable.
                        carryComp.current.DelComponent<CarriedComp>();
                        carryComp.current.DelComponent<CarryableComp>();
                        carryComp.current.AddComponent<GrabbableComp>();
                    }

                    // Reached only after a drop was handled, since the early return above skips
                    // it.
                    characterComp.curvable = null;
                }
            });

            carriedFilter.ForEachComponent((ref CarriedComp carriedComp,
                ref TransformComp transformComp) =>
            {
                CarryComp currentCarry =
                    carriedComp.grabber.GetComponent<CarryComp>();
                CharacterComp currentCharacter =
                    carriedComp.grabber.GetComponent<CharacterComp>();
                TransformComp currentGTransform =
                    carriedComp.grabber.GetComponent<TransformComp>();

                // The item's pivot is placed on the carry point: grabber position plus carryOffset
                // turned by the grabber's rotation, minus the item's pivot offset turned by its
                // own rotation. A grabber at the origin with identity rotation, carryOffset
                // (0,1,1) and zero pivot offset puts the item at (0,1,1).
                transformComp.transform.position =
                    currentGTransform.transform.position +
                    currentGTransform.transform.rotation *
                    currentCarry.carryOffset -
                    transformComp.transform.rotation *
                    transformComp.transform.fPivotOffset;
                transformComp.transform.rotation =
                    currentGTransform.transform.rotation;

                // While the character has a pickup clip, the clip is started if not playing and
                // sampled every frame on the item's children object.
                if (currentCharacter.curvable != null)
                {
                    if (currentCharacter.curvable.isPlaying == false)
                    {
                        currentCharacter.curvable.Play();
                    }

                    // The sample time is clip length × curvableSpeed × deltaTime: with length
                    // 0.25, speed 2 and deltaTime 0.02, it samples at 0.01 s.
                    currentCharacter.curvable.clip.SampleAnimation(
                        transformComp.transform.onlyChildrenGameObject,
                        currentCharacter.curvable.clip.length *
                        currentCharacter.curvableSpeed *
                        Time.deltaTime);
                }
            });

            jumpToCarryFilter.ForEachEntityComponent((Entity entity,
                ref JumpToCarryPosComp jumpToCarryComp,
                ref CarriedComp carriedComp,
                ref TransformComp transformComp) =>
            {
                // Counted up once per frame of the jump before the adjustments below.
                jumpToCarryComp.currentFrame++;

                Vector3 lastPosition = transformComp.transform.position;
                // Targets are expressed relative to the last carrier's position plus its
                // carryOffset. This first one uses the current grabber's position.
                Vector3 lastTargetPosition =
                    carriedComp.grabber.GetComponent<TransformComp>()
                        .transform.position -
                    jumpToCarryComp.lastCarrier.GetComponent<TransformComp>()
                        .transform.position +
                    jumpToCarryComp.lastCarrier
                        .GetComponent<CarryComp>().carryOffset;

                int offset = 0;
                // Subtracts the point counts of every chunk already passed, those with index below
                // currentFrameData1. offset stays 0 throughout this lambda.
                for (int i = 1;
                    i <= jumpToCarryComp.currentFrameData1 + offset;
                    i++)
                {
                    jumpToCarryComp.currentFrame -=
                        jumpToCarryComp.navPaths[i - 1].corners.Length;
                }

                // Past the jump length, the item is snapped onto its grabber, made carryable,
                // given gravity and mass 10, and released from both carry components.
                if (jumpToCarryComp.currentFrame >
                    jumpToCarryComp.jumpLenghtInFrames)
                {
                    //  Del comp and end this
                    transformComp.transform.position =
                        carriedComp.grabber.GetComponent<TransformComp>()
                            .transform.position +
                        carriedComp.grabber.GetComponent<CarryComp>()
                            .carryOffset -
                        transformComp.transform.fPivotOffset;

                    if (entity.HasComponent<CarryableComp>() == false)
                        entity.AddComponent<CarryableComp>();

                    if (entity.HasComponent<RigidbodyComp>())
                    {
                        RigidbodyComp rigidbodyComp =
                            entity.GetComponent<RigidbodyComp>();
                        rigidbodyComp.rbody.useGravity = true;
                        rigidbodyComp.rbody.mass = 10;
                    }

                    entity.DelComponent<CarriedComp>();
                    entity.DelComponent<JumpToCarryPosComp>();
                    return;
                }

                NavMeshPath finalNavMeshPath;
                Vector3 direction;

                // Past the last point of a chunk, it moves on to the next chunk and aims at that
                // chunk's first point.
                if (jumpToCarryComp.currentFrameData2 >
                    jumpToCarryComp.navPaths[jumpToCarryComp.currentFrameData1]
                        .corners.Length - 1)
                {
                    jumpToCarryComp.currentFrameData2 = 0;
                    jumpToCarryComp.currentFrameData1++;
                    
                    lastTargetPosition =
                        jumpToCarryComp.navPaths[jumpToCarryComp.currentFrameData1 + offset]
                            .corners[0] -
                        jumpToCarryComp.lastCarrier.GetComponent<TransformComp>()
                            .transform.position +
                        jumpToCarryComp.lastCarrier.GetComponent<CarryComp>().carryOffset;
                }

                // With no chunk left, the item becomes carryable and leaves the carry components
                // where it is, skipping the landing checks below.
                if (jumpToCarryComp.currentFrameData1 >
                    jumpToCarryComp.navPathCount - 1)
                {
                    // Wanted end pos
                    if (entity.HasComponent<CarryableComp>() == false)
                        entity.AddComponent<CarryableComp>();
                    entity.DelComponent<CarriedComp>();
                    entity.DelComponent<JumpToCarryPosComp>();

                    return;
                }

                // GetTransitionData supplies the blend factor used for both blend steps that
                // follow.
                var transitionNormalizedData = jumpToCarryComp.GetTransitionData();

                // First blend step, from the current position toward the last target.
                Vector3 finalLastPosition =
                    lastPosition + (lastTargetPosition - lastPosition) *
                        transitionNormalizedData;

                // At a chunk's last point, the jump finishes if this is the final chunk; otherwise
                // the item moves straight to the next chunk's start.
                if (jumpToCarryComp.currentFrameData2 ==
                    jumpToCarryComp.navPaths[jumpToCarryComp.currentFrameData1]
                        .corners.Length - 1)
                {
                    finalNavMeshPath = jumpToCarryComp.navPaths[
                        jumpToCarryComp.currentFrameData1 + offset];
                    Vector3 targetPosition =
                        finalNavMeshPath.corners[
                            jumpToCarryComp.currentFrameData2] -
                        jumpToCarryComp.lastCarrier.GetComponent<TransformComp>()
                            .transform.position +
                        jumpToCarryComp.lastCarrier.GetComponent<CarryComp>().carryOffset;
                    
                    // A second blend with the same factor: with factor 0.5, current position 0 and
                    // targets 2 then 4, the first step gives 1 and this gives 2.5.
                    Vector3 finalPosition =
                        finalLastPosition + (targetPosition -
                                             finalLastPosition) *
                        transitionNormalizedData;

                    if (jumpToCarryComp.currentFrameData1 ==
                        jumpToCarryComp.navPathCount - 1)
                    {
                        // Wanted end pos
                        if (entity.HasComponent<CarryableComp>() == false)
                            entity.AddComponent<CarryableComp>();
                        entity.DelComponent<CarriedComp>();
                        entity.DelComponent<JumpToCarryPosComp>();

                        // A character carrier stops holding the item: its CarryComp.current
                        // becomes a null entity.
                        if (jumpToCarryComp.lastCarrier.HasComponent<
                            CharacterComp>())
                        {
                            jumpToCarryComp.lastCarrier.GetComponent<CarryComp>()
                                       .current =
                                jumpToCarryComp.lastCarrier.GetNull<Entity>();
                        }

                        RaycastHit raycastHit;
                        // A surface within 20 units below the landing spot triggers the shopkeeper
                        // dialog on the item. If the item is still carryable, a character carrier
                        // gets a dish action intent, and the item stops being carryable.
                        if (Physics.Raycast(finalPosition + Vector3.up, Vector3.down, out raycastHit, 20f))
                        {
                            entity.AddOneFrame<DoShopkeeperDialog>();
                            
                            if (entity.HasComponent<CarryableComp>())
                            {
                                if (jumpToCarryComp.lastCarrier.HasComponent<CharacterComp>())
                                {
                                    jumpToCarryComp.lastCarrier.AddOneFrame<ShopkeeperDishActionIntent>();
                                }

                                entity.DelComponent<CarryableComp>();
                                
                                // Landing on an object whose parent has a HandController
                                // broadcasts a switch of the input system to keyboard.
                                if (raycastHit.transform.parent != null && raycastHit.transform.parent.TryGetComponent<HandController>(out _))
                                {
                                    world.broadcaster.Broadcast(new InputSystemChangeEvent(InputSystemType.OnKeyboard));
                                }
                            }
                        }
                    }
                    else
                    {
                        // Continue jump
                        JumpToCarryPosComp tempJumpToCarryPosComp = jumpToCarryComp;

                        // Indices are advanced on a copy and written back at the end of this
                        // branch, so calls on jumpToCarryComp in between, such as GetRotationData,
                        // still see the old indices.
                        tempJumpToCarryPosComp.currentFrameData2 = 0;
                        tempJumpToCarryPosComp.currentFrameData1++;

                        finalNavMeshPath =
                            jumpToCarryComp.navPaths[
                                tempJumpToCarryPosComp.currentFrameData1];
                        finalLastPosition = finalPosition;
                        targetPosition =
                            finalNavMeshPath.corners[
                                tempJumpToCarryPosComp.currentFrameData2] -
                            jumpToCarryComp.lastCarrier.GetComponent<TransformComp>()
                                .transform.position +
                            jumpToCarryComp.lastCarrier.GetComponent<CarryComp>()
                                .carryOffset;

                        // Lerp with t = 0 returns its first argument, so the item is placed at
                        // finalPosition rather than at the next chunk's start.
                        transformComp.transform.position =
                            Vector3.Lerp(finalLastPosition, targetPosition, 0f);

                        direction = (targetPosition - finalLastPosition).normalized;
                        if (direction == Vector3.zero)
                        {
                            direction = transformComp.transform.forward;
                        }
                        // Rotation is blended from identity, not from the current rotation, toward
                        // facing the next chunk's start.
                        transformComp.transform.rotation = Quaternion.Slerp(
                            Quaternion.identity,
                            Quaternion.LookRotation(direction),
                            jumpToCarryComp.GetRotationData());

                        // Wanted next end pos
                        jumpToCarryComp.currentFrameData2 =
                            tempJumpToCarryPosComp.currentFrameData2;
                        jumpToCarryComp.currentFrameData1 =
                            tempJumpToCarryPosComp.currentFrameData1;
                    }

                    return;
                }

                // Within a chunk, the target is the point after currentFrameData2.
                finalNavMeshPath = jumpToCarryComp.navPaths[jumpToCarryComp.currentFrameData1];
                
                Vector3 tempTargetPosition =
                    finalNavMeshPath.corners[jumpToCarryComp.currentFrameData2 + 1] -
                    jumpToCarryComp.lastCarrier.GetComponent<TransformComp>()
                        .transform.position +
                    jumpToCarryComp.lastCarrier.GetComponent<CarryComp>().carryOffset;

                Vector3 toMove = (finalLastPosition + (tempTargetPosition -
                                                       finalLastPosition) *
                                  transitionNormalizedData);
                
                // Facing follows this frame's actual move; a zero move keeps the current forward.
                direction = (toMove - transformComp.transform.position).normalized;
                if (direction == Vector3.zero)
                {
                    direction = transformComp.transform.forward;
                }
                
                transformComp.transform.position = toMove;
                // Turns from the current rotation toward the move direction by GetRotationData's
                // factor.
                transformComp.transform.rotation = Quaternion.Slerp(
                    transformComp.transform.rotation,
                    Quaternion.LookRotation(direction),
                    jumpToCarryComp.GetRotationData());
            });
        }
    }
}
