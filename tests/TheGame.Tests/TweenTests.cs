/*
 * Exercises tween chains built with entity.Tween(). Steps appended to a chain run one after
 * another once Start is called, and the tests sample the box's transform at chosen times to check
 * positions, angles and scales. The constructor gives each test a running player and a box entity
 * at the origin, and time advances only through Run. Further tests cover array sampling, ping-pong
 * looping, sequences read from inspector data, and removing a tween with or without completing it.
 */
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using Pelnelin.Tween;
using UnityEngine;
using Xunit;
using static Pelnelin.Tween.Easing;

namespace TheGame.Tests
{
    public class TweenTests : PlayerTestBase
    {
        /// <summary>
        /// Linear easing shared by the tests, so the expected positions are straight proportions of
        /// elapsed time.
        /// </summary>
        static readonly EasingFunction Linear = GetEasingFunction(EaseEnum.Linear);
        readonly Transform box;
        readonly Entity entity;

        public TweenTests()
        {
            // xUnit builds a new instance for every test, so each test gets its own started player
            // and a fresh box at the origin.
            StartTests.StartPlayer();
            var go = new GameObject("box");
            go.AddComponent<GameObjectEntity>();
            box = go.transform;
            entity = go.GetComponent<GameObjectEntity>().Entity;
        }

        /// <summary>
        /// Times passed here add up across calls, and the expected values use the running total,
        /// such as 0.5 + 1 = 1.5 s.
        /// </summary>
        static void Run(float seconds) => EngineHost.Run(seconds, 0.05f);

        [Fact]
        public void ChainMovesRotatesAndScalesInTurn()
        {
            entity.Tween().Move(1f, new Vector3(2, 0, 0), Linear).Rotate(1f, 90f, Vector3.up, Linear).ScaleTo(1f, new Vector3(2, 2, 2), Linear).Start();

            // Each step takes 1 s. At 0.5 s the move is half done at x = 1, and at 1.5 s it is
            // finished while the 90° rotation is half done, 45°. At 3.1 s the scale is done as
            // well and the TweenComp is gone.
            Run(0.5f);
            AssertNear(new Vector3(1, 0, 0), box.position);
            Run(1f);
            AssertNear(new Vector3(2, 0, 0), box.position);
            Assert.InRange(Quaternion.Angle(Quaternion.identity, box.rotation), 44f, 46f);
            Run(1.6f);
            Assert.InRange(Quaternion.Angle(Quaternion.Euler(0, 90, 0), box.rotation), 0f, 0.5f);
            AssertNear(new Vector3(2, 2, 2), box.localScale);
            Assert.False(entity.HasComponent<TweenComp>());
        }

        [Fact]
        public void JumpPeaksAboveTheMiddleAndFollowPathGoesThroughThePoints()
        {
            entity.Tween().JumpTo(1f, new Vector3(4, 0, 0), new Vector3(0, 2, 0))
                .FollowPath(2f, new[] { new Vector3(4, 0, 0), new Vector3(4, 0, 4), new Vector3(0, 0, 4) }, Linear).Start();

            // At 0.5 s the jump is halfway, x = 2, and at its 2-unit peak. The path then runs 8
            // units over 2 s, 4 units a second: at 1.5 s it is 2 units along, (4, 0, 2), and at
            // 2.5 s 6 units along, (2, 0, 4).
            Run(0.5f);
            AssertNear(new Vector3(2, 2, 0), box.position);
            Run(1f);
            AssertNear(new Vector3(4, 0, 2), box.position);
            Run(1f);
            AssertNear(new Vector3(2, 0, 4), box.position);
        }

        [Fact]
        public void ShakeEndsWhereItStartedAndChainsBuiltTogetherKeepTheirOwnEntities()
        {
            Entity Make(string name)
            {
                var go = new GameObject(name);
                go.AddComponent<GameObjectEntity>();
                return go.GetComponent<GameObjectEntity>().Entity;
            }
            // first is built but started only after second has started and third's chain has been
            // built. Interleaved building and starting must still move each chain's own entity.
            var first = entity.Tween().ShakePosition(1f, 0.5f, 1f).ShakeScale(1f, 0.2f, 0.4f);
            var second = Make("second");
            second.Tween().Move(1f, new Vector3(0, 2, 0), Linear).Start();
            var third = Make("third");
            var thirdChain = third.Tween().Move(1f, new Vector3(0, 0, 3), Linear);
            first.Start();
            thirdChain.Start();

            Run(0.5f);
            // Mid-shake the box must be off the origin; after both 1 s shakes it must be back at
            // zero with unit scale.
            Assert.NotEqual(Vector3.zero, box.position);
            Run(2f);
            AssertNear(Vector3.zero, box.position);
            AssertNear(Vector3.one, box.localScale);
            AssertNear(new Vector3(0, 0, 3), third.GetComponent<Pelnelin.SelsaNex.Components.TransformComp>().transform.position);
        }

        [Fact]
        public void SampledArraysInterpolateBetweenTheirNeighbours()
        {
            // With three values, 0.25 falls halfway through the first of two spans, giving 5. 0.7
            // is 1.4 spans, 0.4 into the span from (4, 0, 0) to (4, 4, 0), giving (4, 1.6, 0). The
            // quaternion midpoint is a 45° turn.
            Assert.Equal(5f, Interpolations.Sample(new[] { 0f, 10f, 20f }, 0.25f), 4);
            AssertNear(new Vector3(4, 1.6f, 0), Interpolations.Sample(new[] { Vector3.zero, new Vector3(4, 0, 0), new Vector3(4, 4, 0) }, 0.7f));
            AssertNear(new Vector3(4, 1.6f, 0), Interpolations.Sample(new[] { Vector2.zero, new Vector2(4, 0), new Vector2(4, 4) }, 0.7f));
            Assert.Equal(45f, Quaternion.Angle(Quaternion.identity, Interpolations.Sample(new[] { Quaternion.identity, Quaternion.Euler(0, 90, 0) }, 0.5f)), 2);
        }

        [Fact]
        public void PingPongTimelineComesBackAndPlaysEachLoop()
        {
            // Ping-pong over a 1 s move to x = 2: at 1.5 s the box is halfway back at x = 1. At
            // 2.5 s it is near x = 1 again, checked to one decimal place, with the tween still
            // running. By 3.6 s it ends at x = 2 and the TweenComp is removed.
            entity.Tween(false, TimeLine.LoopType.PingPong, 2).Move(1f, new Vector3(2, 0, 0), Linear).Start();

            Run(1.5f);
            Assert.Equal(1f, box.position.x, 3);
            Run(1f);
            Assert.Equal(1f, box.position.x, 1);
            Assert.True(entity.HasComponent<TweenComp>());
            Run(1.1f);
            Assert.Equal(2f, box.position.x, 3);
            Assert.False(entity.HasComponent<TweenComp>());
        }

        [Fact]
        public void InspectorSequencePlaysToItsEndOnceItsObjectIsConvertedInTheRunningLevel()
        {
            var go = new GameObject("animated");
            go.SetActive(false);
            // The sequence is set while the object is inactive, so SetActive(true) is where it
            // gets picked up. The test then expects a GameObjectEntity on the object, although
            // only TweenSerialized was added.
            go.AddComponent<TweenSerialized>().timeLineDataList = new[]
            {
                new TimelineData { tweens = new TweenData[] { new MoveToTD { duration = 1f, targetPos = new Vector3(3, 0, 0) }, new MoveToTD { duration = 1f, targetPos = new Vector3(3, 0, 3) } } }
            };
            go.SetActive(true);
            var animated = go.GetComponent<GameObjectEntity>().Entity;

            Run(1f);
            // The first check allows 0.1 of error because the first move ends right at the 1 s
            // sample; by 2.2 s both moves are done.
            AssertNear(new Vector3(3, 0, 0), go.transform.position, 0.1f);
            Run(1.2f);
            AssertNear(new Vector3(3, 0, 3), go.transform.position);
            Assert.False(animated.HasComponent<TweenComp>());
        }

        [Fact]
        public void TweenRemoveWithForceCompleteRunsThePendingCallbacks()
        {
            var calls = 0;
            entity.Tween().Wait(5f).AddCallback(() => calls++).AddCallback(e => calls += 10).DestroyEntity().Start();
            Run(0.5f);
            Assert.Equal(0, calls);

            // Force-completing the 5 s wait runs both callbacks at once, 1 + 10 = 11, and the
            // DestroyEntity step removes the entity from its world.
            entity.TweenRemove(true);
            Assert.Equal(11, calls);
            Assert.False(entity.world.Exists(entity));

            var other = new GameObject("other");
            other.AddComponent<GameObjectEntity>();
            var otherEntity = other.GetComponent<GameObjectEntity>().Entity;
            otherEntity.Tween().Wait(1f).AddCallback(() => calls++).Start();
            // Removing without completion drops the pending callback, so after 1.5 s the count is
            // still 11.
            otherEntity.TweenRemove(false);
            Run(1.5f);
            Assert.Equal(11, calls);
        }
    }
}
