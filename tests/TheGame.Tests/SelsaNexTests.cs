/*
 * Drives the SelsaNex layer inside the running player. Each test starts the player through
 * StartTests.StartPlayer and builds GameObjects whose serialized components give them entities. It
 * then advances time with Frame or EngineHost.Run and checks components on those entities or
 * transforms on the objects. Physics contacts and UI clicks are expected to appear as event
 * components that last a single frame, and timer and destroy components to act after their delays.
 * Parent and camera components are expected to move transforms, and the camera test builds its own
 * scenes through CameraScene instead of starting from the first build scene.
 */
using System.Linq;
using Pelnelin.CameraSystems;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;
using Pelnelin.SelsaNex.DestroySystems;
using Pelnelin.SelsaNex.Parent;
using Pelnelin.SelsaNex.PhysicsIntegration;
using Pelnelin.SelsaNex.UI;
using Pelnelin.SelsaNex.UI.Events;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace TheGame.Tests
{
    public class SelsaNexTests : PlayerTestBase
    {
        /// <summary>
        /// Reads the entity held by the object's GameObjectEntity. The tests also call this on
        /// objects given only serialized components, so they expect those objects to carry a
        /// GameObjectEntity once active.
        /// </summary>
        static Entity EntityOf(GameObject go) => go.GetComponent<GameObjectEntity>().Entity;

        /// <summary>
        /// Builds the object inactive, places it and adds the components while nothing is active. A
        /// caller can still adjust those components, as the trigger test sets isTrigger, before
        /// calling SetActive(true) itself; the object comes back inactive.
        /// </summary>
        static GameObject Make(string name, Vector3 position, params System.Type[] components)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            go.transform.position = position;
            foreach (var type in components) go.AddComponent(type);
            return go;
        }

        /// <summary>
        /// One step of 0.05 seconds; the one-frame event checks below count these calls as single
        /// frames.
        /// </summary>
        static void Frame() => EngineHost.Step(0.05f);

        [Fact]
        public void TriggerAndCollisionReachTheEntityForOneFrame()
        {
            StartTests.StartPlayer();
            var area = Make("area", Vector3.zero, typeof(TriggerSerialized), typeof(BoxCollider));
            area.GetComponent<BoxCollider>().isTrigger = true;
            area.SetActive(true);
            var wall = Make("wall", new Vector3(10, 0, 0), typeof(CollisionListenerSerialized), typeof(BoxCollider));
            wall.SetActive(true);
            // The ball has only a SphereCollider and no entity. It starts at x = 5, clear of the
            // unit boxes at 0 and 10, and the first Frame lets physics see it there before it
            // moves.
            var ball = new GameObject("ball").AddComponent<SphereCollider>();
            ball.transform.position = new Vector3(5, 0, 0);
            Frame();

            ball.transform.position = Vector3.zero;
            Frame();
            // Once the ball is inside the area, the entered event lists that ball alone; after one
            // more frame the component must be gone.
            var areaEntity = EntityOf(area);
            Assert.Same(ball, areaEntity.GetComponent<TriggerEnteredEventComp>().colliders.Single());
            Frame();
            Assert.False(areaEntity.HasComponent<TriggerEnteredEventComp>());

            // Jumping to x = 10 leaves the area and lands in the wall in one step, so the area's
            // exit event and the wall's collision-enter event are expected in the same frame.
            ball.transform.position = new Vector3(10, 0, 0);
            Frame();
            Assert.True(areaEntity.HasComponent<TriggerExitEventComp>());
            Assert.Same(ball, EntityOf(wall).GetComponent<OnCollisionEnterEventComp>().collisions.Single().collider);

            // An event made without its list is dropped after its frame all the same.
            EntityOf(wall).AddOneFrame<OnCollisionExitEventComp>();
            areaEntity.AddOneFrame<TriggerExitEventComp>();
            Frame();
            Frame();
            Assert.False(EntityOf(wall).HasComponent<OnCollisionExitEventComp>());
        }

        /// <summary>
        /// Adds one per entity the clicked filter yields on each Update; the total over two updates
        /// shows whether the click event outlived its frame.
        /// </summary>
        class ClickCounter : Pelnelin.Ecs.System
        {
            readonly Filter clicked;
            public int clicks;
            public override void Update() => clicked.ForEach(e => clicks++);
        }

        [Fact]
        public void ClickReachesTheClickedFilterForOneFrame()
        {
            StartTests.StartPlayer();
            var counter = new ClickCounter();
            var manager = new SystemManager(World.Active);
            manager.Add(new UISystem());
            manager.Add(counter);
            manager.Start();
            var button = Make("button", Vector3.zero, typeof(Button), typeof(ButtonMono));
            button.SetActive(true);

            // The first manager.Update sees the click; after a Frame the second Update must not
            // see it again, so the count stays 1.
            button.GetComponent<Button>().Click();
            manager.Update();
            Frame();
            manager.Update();
            Assert.Equal(1, counter.clicks);
            Assert.False(EntityOf(button).HasComponent<ButtonClickedEvent>());
        }

        [Fact]
        public void CallLaterAndTheDestroyRulesRunOnTime()
        {
            StartTests.StartPlayer();
            var world = World.Active;
            Entity called = Entity.Null;
            var caller = world.NewEntity();
            // The callback stores the entity it receives, so Entity.Null afterwards means it has
            // not run yet.
            caller.AddComponent(new CallLaterComp { timer = 0.5f, action = e => called = e });
            var later = Make("later", Vector3.zero, typeof(GameObjectEntity));
            later.SetActive(true);
            EntityOf(later).AddComponent(new DestroyLaterComp { lifeTime = 0.5f });
            var partner = Make("partner", Vector3.zero, typeof(GameObjectEntity));
            partner.SetActive(true);
            var follower = Make("follower", Vector3.zero, typeof(GameObjectEntity));
            follower.SetActive(true);
            EntityOf(follower).AddComponent(new DestroyTogetherComp { entity = EntityOf(partner) });
            // far sits 500 units behind the origin and seen 5 units in front. Only far is expected
            // to be gone within 0.3 s, well before any 0.5 s timer could act.
            var far = Make("far", new Vector3(0, 0, -500), typeof(GameObjectEntity));
            far.SetActive(true);
            EntityOf(far).AddComponent(new DestroyOutOfScreenComp { boundSize = Vector3.one });
            var seen = Make("seen", new Vector3(0, 0, 5), typeof(GameObjectEntity));
            seen.SetActive(true);
            EntityOf(seen).AddComponent(new DestroyOutOfScreenComp { boundSize = Vector3.one });

            // 0.3 s is short of the 0.5 s timers and the second run's total of 0.6 s is past them.
            // The null checks use Unity's overloaded equality, under which a destroyed object
            // compares equal to null.
            EngineHost.Run(0.3f);
            Assert.Equal(Entity.Null, called);
            Assert.True(later != null);
            Assert.True(far == null);
            Assert.True(seen != null);
            EngineHost.Run(0.3f);
            Assert.Equal(caller, called);
            Assert.True(later == null);
            Assert.True(follower != null);

            // follower lasted this long only because partner was alive; destroying partner must
            // take follower with it within 0.1 s.
            Object.Destroy(partner);
            EngineHost.Run(0.1f);
            Assert.True(follower == null);
        }

        [Fact]
        public void ChildKeepsItsLocalPoseUnderItsParentEntity()
        {
            StartTests.StartPlayer();
            var parent = Make("parent", Vector3.zero, typeof(GameObjectEntity));
            parent.SetActive(true);
            var child = Make("child", Vector3.zero, typeof(GameObjectEntity));
            child.SetActive(true);
            EntityOf(child).AddComponent(new ParentComp { parentEntity = EntityOf(parent), localPosition = new Vector3(0, 1, 0), localRotation = Quaternion.identity });

            // Worked example: a 90° turn about z maps the local offset (0, 1, 0) to (−1, 0, 0),
            // and adding the parent's (3, 0, 0) gives (2, 0, 0).
            parent.transform.position = new Vector3(3, 0, 0);
            parent.transform.rotation = Quaternion.Euler(0, 0, 90);
            Frame();
            AssertNear(new Vector3(2, 0, 0), child.transform.position);
        }

        /// <summary>
        /// Registers a scene under name that builds the example level, puts the main camera at the
        /// origin with no rotation and removes the player's follow component. Only what build adds
        /// then drives the camera. It loads the scene, steps one frame and returns the camera of
        /// the loaded scene.
        /// </summary>
        static Camera CameraScene(string name, System.Action<Camera> build)
        {
            SceneManager.Register(name, () =>
            {
                Example.Scenes.BuildLevel();
                var camera = Camera.main;
                camera.transform.position = Vector3.zero;
                camera.transform.rotation = Quaternion.identity;
                Object.DestroyImmediate(GameObject.FindWithTag("Player").GetComponent<CamTargetFollowSerialized>());
                build(camera);
            });
            SceneManager.LoadScene(name);
            Frame();
            return Camera.main;
        }

        [Fact]
        public void CameraFitsItsBoxThenFollowsItsTarget()
        {
            Example.Scenes.Register();
            // A wide, flat box 10 units in front of the origin, 40 by 4 by 1, so its width decides
            // how far the camera must back off.
            var bounds = new Bounds(new Vector3(0, 0, 10), new Vector3(40, 4, 1));
            var camera = CameraScene("Fit", _ => new GameObject("box").AddComponent<CamTargetSeeSerialized>().serializedData = new CamTargetSeeComp { offset = bounds.center, size = bounds.size });
            Assert.True(camera.transform.position.z < 0f);
            Assert.True(GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(camera), bounds));
            // It stepped back one unit more than the corner furthest outside the view from where it stood.
            var fitted = camera.transform.position;
            // With the camera back at the origin, the frustum planes are measured again. The most
            // negative plane distance over the box's min and max corners is how far the worst
            // corner lies outside the view; only those two corners are measured.
            camera.transform.position = Vector3.zero;
            var furthestOut = GeometryUtility.CalculateFrustumPlanes(camera).Min(plane => Mathf.Min(plane.GetDistanceToPoint(bounds.min), plane.GetDistanceToPoint(bounds.max)));
            Assert.Equal(-(Mathf.Abs(furthestOut) + 1f), fitted.z, 3);

            // The follow offset (0, 10, −10) is expected to place the camera at once. After the
            // target moves 5 units along x, one second at these speeds must close the gap to
            // within 1e-3.
            camera = CameraScene("Follow", _ => new GameObject("target").AddComponent<CamTargetFollowSerialized>().serializedData =
                new CamTargetFollowComp { camInitLocalPos = new Vector3(0, 10, -10), camMinSpeed = 8, camExtraSpeedFromDistanceMultiplier = 12 });
            AssertNear(new Vector3(0, 10, -10), camera.transform.position);
            GameObject.Find("target").transform.position = new Vector3(5, 0, 0);
            EngineHost.Run(1f);
            AssertNear(new Vector3(5, 10, -10), camera.transform.position);
        }
    }
}
