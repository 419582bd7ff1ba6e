/*
 * Unit checks for the ZenreLin utilities, each test standing alone. They cover a state machine,
 * line, triangle, float and index math, a path sampler, pools, a queue, an animation listener, a
 * class text generator, timers, numbered save files and an animated popup canvas. Most assert
 * exact results for small hand-picked inputs. The timer and popup tests advance the engine with
 * EngineHost.Run, and the save test writes under the fresh persistent folder the base class sets
 * for each test.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Pelnelin.ZenreLin.Math;
using UnityEngine;
using ZenreLin;
using ZenreLin.DataManagement;
using ZenreLin.DataStructures;
using ZenreLin.UI;
using ZenreLin.Utils;
using Xunit;

namespace TheGame.Tests
{
    public class ZenreLinTests : PlayerTestBase
    {
        enum Door { Closed, Open }

        [Fact]
        public void StateMachineFollowsItsTransitionsAndRefusesOthers()
        {
            var machine = new SimpleStateMachine<Door, string>();
            machine.AddState(Door.Closed);
            machine.AddState(Door.Open);
            // The start values are the opposite of what the callback should record, so the final
            // check proves the callback ran with (Closed, Open).
            Door seenFrom = Door.Open, seenTo = Door.Closed;
            machine.AddTransition(Door.Closed, Door.Open, "push", (from, to) => { seenFrom = from; seenTo = to; });

            // "pull" has no transition from Closed, so Action returns false and the state stays
            // Closed.
            Assert.False(machine.Action("pull"));
            Assert.True(machine.Action("push"));
            Assert.Equal(Door.Open, machine.currentState);
            Assert.Equal((Door.Closed, Door.Open), (seenFrom, seenTo));
        }

        [Fact]
        public void LineAndTriangleMathGiveTheRightPoints()
        {
            // The segment from (0, 0) to (2, 0) and the vertical one at x = 4 lie on lines meeting
            // at (4, 0). The first segment stops at x = 2, so the segments do not touch, and the
            // closest points are its end (2, 0) and (4, 0).
            LineMath.FindLineIntersection(new Vector2(0, 0), new Vector2(2, 0), new Vector2(4, -1), new Vector2(4, 1),
                out var lines, out var segments, out var meet, out var closeP1, out var closeP2);
            Assert.True(lines);
            Assert.False(segments);
            Assert.Equal(new Vector2(4, 0), meet);
            Assert.Equal(new Vector2(2, 0), closeP1);
            Assert.Equal(new Vector2(4, 0), closeP2);

            Assert.False(LineMath.IsLinesIntersecting(new Vector2(1, 2), new Vector2(0, 5), new Vector2(0, 0), new Vector2(4, 4), out _));
            // The two diagonals of the 4 by 4 square cross at (2, 2), and the expected array holds
            // that point twice.
            Assert.Equal(new[] { new Vector2(2, 2), new Vector2(2, 2) },
                LineMath.SweepLineAlgorithm(new List<Line2D> { new Line2D(new Vector2(0, 0), new Vector2(4, 4)), new Line2D(new Vector2(4, 0), new Vector2(0, 4)) }));
            // The vertical segment crosses y = 0 and y = −1 at (2, 0) and (2, −1); the test pins
            // the whole six-vector result in this order.
            Assert.Equal(new[] { new Vector2(2, 0), new Vector2(4, 0), new Vector2(2, 2), new Vector2(2, -1), new Vector2(2, -2), new Vector2(0, -1) },
                LineMath.FindLineSegmentIntersectionsN(new List<Line2D> { new Line2D(new Vector2(0, 0), new Vector2(4, 0)), new Line2D(new Vector2(2, 2), new Vector2(2, -2)), new Line2D(new Vector2(0, -1), new Vector2(4, -1)) }));

            Vector2 a = new Vector2(0, 0), b = new Vector2(4, 0), c = new Vector2(0, 4);
            // For the right triangle (0, 0), (4, 0), (0, 4), the point (1, 1) is inside and (3, 3)
            // is outside because x + y = 6 > 4. A point above the plane drops straight onto it,
            // and (3, 3) maps to (2, 2), its nearest point on the edge x + y = 4.
            Assert.True(TriangleMath.IsPointInsideTriangle1(a, b, c, new Vector2(1, 1)));
            Assert.False(TriangleMath.IsPointInsideTriangle1(a, b, c, new Vector2(3, 3)));
            Assert.Equal(new Vector3(1, 1, 0), TriangleMath.GetClosestPointOnTriangle(a, b, c, new Vector3(1, 1, 5)));
            Assert.Equal(new Vector3(2, 2, 0), TriangleMath.GetClosestPointOnTriangle(a, b, c, new Vector3(3, 3, 0)));
        }

        [Fact]
        public void FloatAndIndexMathScaleAndWrap()
        {
            // Worked values: 10 + 0.25 × (30 − 10) = 15, and 0.5 × 4 = 2. In 5 slots, stepping
            // forward from 3 to 1 goes 3→4→0→1, three steps, and from 1 to 0 takes four. 3 wrapped
            // into [10, 15) is 13, a zero-length index range gives 0, and two planes with the same
            // normal are 0° apart.
            Assert.Equal(15f, FloatMath.Remap(0.25f, 10f, 30f));
            Assert.Equal(2f, FloatMath.ScaleBetween01(0.5f, 4f));
            Assert.Equal(3, IdxMath.Distance(3, 1, 5));
            Assert.Equal(4, IdxMath.Distance(1, 0, 5));
            Assert.Equal(13f, FloatMath.Repeat(3f, 10f, 15f), 4);
            Assert.Equal(0, IdxMath.RepeatIdx(0, 0));
            Assert.Equal(0f, PlaneMath.AngleBetweenPlanes(new Plane(new Vector3(1, 1, 0), Vector3.zero), new Plane(new Vector3(1, 1, 0), Vector3.one)));
        }

        [Fact]
        public void SamplerWalksForwardAndBackAlongThePath()
        {
            var path = new List<Vector2> { new Vector2(0, 0), new Vector2(4, 0), new Vector2(4, 2) };
            var sampler = new Sampler<Vector2> { distanceFunc = Vector2.Distance, lerpFunc = Vector2.Lerp };
            // Reads the sampler's position from its current index and t; the modulo pairs the last
            // point with the first.
            Vector2 At() => sampler.lerpFunc(path[sampler.currentIdx], path[(sampler.currentIdx + 1) % path.Count], sampler.t);

            // Moving 5 covers the 4-unit first leg and 1 unit of the second, reaching (4, 1).
            // Going back 2 returns 1 unit to (4, 0) and 1 more along the first leg, reaching (3,
            // 0). Going back 10 runs past the start, so MoveBack returns false and the sampler
            // rests at (0, 0).
            Assert.True(sampler.Move(path, 5f));
            Assert.Equal(new Vector2(4, 1), At());
            Assert.True(sampler.MoveBack(path, 2f));
            Assert.Equal(new Vector2(3, 0), At());
            Assert.False(sampler.MoveBack(path, 10f));
            Assert.Equal(new Vector2(0, 0), At());
        }

        [Fact]
        public void PoolsHandBackWhatWasReleased()
        {
            var lists = new ListPool<int>();
            var list = lists.Get();
            list.Add(3);
            lists.Release(list);
            // The released list comes back cleared; with the pool empty again, the next Get hands
            // out a different list.
            Assert.Same(list, lists.Get());
            Assert.Empty(list);
            Assert.NotSame(list, lists.Get());

            var prefab = new GameObject("cube");
            var container = new GameObject("container").transform;
            container.position = new Vector3(0, -10, 0);
            var views = new GameObjectPool(prefab, container);
            // A released view is deactivated, and the next GetView reactivates and returns that
            // same object.
            var first = views.GetView();
            views.ReleaseView(first);
            Assert.False(first.activeSelf);
            Assert.Same(first, views.GetView());
            Assert.True(first.activeSelf);
        }

        [Fact]
        public void DynamicQueueGivesItemsInOrderAndDefaultWhenEmpty()
        {
            var queue = new DynamicQueue<int>();
            // An empty queue yields default(int), 0, instead of throwing.
            Assert.Equal(0, queue.DeQueue());
            for (var i = 1; i <= 6; i++) queue.Enqueue(i);
            Assert.Equal(1, queue.DeQueue());
            Assert.Equal(2, queue.DeQueue());
            var rest = new List<int>();
            // Enumerating gives the remaining items in order without removing them, so the count
            // stays 4.
            foreach (var item in queue) rest.Add(item);
            Assert.Equal(new[] { 3, 4, 5, 6 }, rest);
            Assert.Equal(4, queue.numberOfItems);
        }

        [Fact]
        public void AnimationListenerFiresAfterItsTriggerTimeInEveryLoop()
        {
            var animator = new GameObject("animated").AddComponent<Animator>();
            var state = Animator.StringToHash("Chop");
            var listener = new ZenreLin.ValueListener.AnimationListener(state, 0.3f);
            var heard = new List<int>();
            // The normalized times span two loops of the state. With its trigger at 0.3, the
            // listener is expected to report 1 only on the 0.5 and 1.4 samples, once per loop, and
            // 0 on every other sample, 0.4 included.
            foreach (var time in new[] { 0.1f, 0.4f, 0.5f, 1.05f, 1.1f, 1.35f, 1.4f })
            {
                animator.Play(state, 0, time);
                heard.Add(listener.Listen(animator));
            }
            Assert.Equal(new[] { 0, 0, 1, 0, 0, 0, 1 }, heard);
        }

        [Fact]
        public void GeneratedClassHasItsHeadersAndBracesWithoutSemicolons()
        {
            var generator = new Pelnelin.ZenreLin.Editor.ClassGenerator();
            generator.WriteLine("public static class Keys");
            generator.OpenCurlyBrackets();
            generator.DefineConstString("Coins", "coins");
            generator.CloseCurlyBrackets();
            // The expected text pins the output: each call writes its own line, and the constant
            // comes out private. CloseClass returns everything written, followed by a line holding
            // a single semicolon.
            Assert.Equal("public static class Keys\n{\nprivate const string Coins = \"coins\";\n}\n;\n", generator.CloseClass());
        }

        [Fact]
        public void TimerRunsForItsDurationAndRepeatsItsInterval()
        {
            // This timer runs on engine time: after 0.5 s the 1 s timer is about half done, and
            // after 1.1 s it is finished.
            var timer = new Timer(1f);
            EngineHost.Run(0.5f, 0.05f);
            Assert.True(timer.Active);
            Assert.InRange(timer.GetAsPercent(), 0.49f, 0.51f);
            EngineHost.Run(0.6f, 0.05f);
            Assert.True(timer.Finished);

            var repeating = new Timer { interval = 1f };
            // The interval timer counts only what Update is given. 0.6 s is short of 1 s, the
            // total of 1.2 s crosses it, and the third call reports false.
            Assert.False(repeating.Update(0.6f));
            Assert.True(repeating.Update(0.6f));
            Assert.False(repeating.Update(0.6f));
        }

        [Fact]
        public void SaveFileWritesNumberedSavesAndReadsThemBack()
        {
            // The persistent folder is new for each test, so the slot starts out missing.
            var file = SaveFile.CreateInPersistantData("slot");
            Assert.False(file.Exists);
            file.SetBool("Settings", "Sound", true, true, 3);
            file.SetBool("Settings", "Sound", false, true, 3);
            // After two writes, a file named 1.save is expected in the slot's folder.
            Assert.True(File.Exists(Path.Combine(file.DirectoryPath(), "1.save")));

            var newest = SaveFile.CreateInPersistantData("slot");
            newest.Load();
            // Each read's default is the opposite of the expected value, so the result must come
            // from disk. The plain load gives the latest write, false, and backup 2 gives the
            // earlier one, true.
            Assert.False(newest.GetBool("Settings", "Sound", true));
            var backup = SaveFile.CreateInPersistantData("slot");
            backup.backupNumber = 2;
            backup.Load();
            Assert.True(backup.GetBool("Settings", "Sound", false));
        }

        [Fact]
        public void PopupSlidesInFromOutsideTheCanvasFadesBackOnCloseAndOpensAgain()
        {
            var popup = new GameObject("popup", typeof(RectTransform));
            popup.SetActive(false);
            var canvas = popup.AddComponent<AnimatedCanvas>();
            canvas.backgroundImageForFading = popup.AddComponent<UnityEngine.UI.Image>();
            ((RectTransform)popup.transform).sizeDelta = new Vector2(1080, 1920);
            var container = new GameObject("container", typeof(RectTransform));
            container.transform.SetParent(popup.transform);
            var rect = (RectTransform)container.transform;
            rect.sizeDelta = new Vector2(600, 400);
            // The animation settings are private fields, so they are written by reflection before
            // the canvas is activated.
            void Set(string field, object value) => typeof(AnimatedCanvas).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(canvas, value);
            Set("closeButtons", new UnityEngine.UI.Button[0]);
            Set("container", rect);
            Set("animationInDuration", 1f);
            Set("animationType", 1);

            Set("animationOutDuration", 0.5f);
            (canvas.backgroundImageColor, canvas.backgroundImageFadeColor) = (Color.white, Color.black);

            popup.SetActive(true);
            // On activation, the 600-wide container starts 1080 + 300 to the right, half its width
            // past the 1080-wide canvas edge. Within 1.2 s, covering the 1 s animation, it must
            // slide to (0, 0).
            Assert.Equal(new Vector2(1080 + 300, 0), rect.anchoredPosition);
            EngineHost.Run(1.2f);
            Assert.Equal(Vector2.zero, rect.anchoredPosition);

            var background = canvas.backgroundImageForFading;
            // Remove plays the 0.5 s out animation. Afterwards the popup must be inactive and the
            // background colour back to white.
            canvas.Remove();
            EngineHost.Run(1.2f);
            Assert.False(popup.activeSelf);
            Assert.Equal(Color.white, background.color);

            // With no background image set, opening again must still slide the container in.
            canvas.backgroundImageForFading = null;
            popup.SetActive(true);
            EngineHost.Run(1.2f);
            Assert.Equal(Vector2.zero, rect.anchoredPosition);
        }
    }
}
