/*
 * Tests run the ECS on a world bound to a bare MonoBehaviour runner. Each test builds its own
 * SystemManager over that world, adds one or two DamageSystem instances and calls Start, which
 * fills their readonly filter and service fields before any Update. Entities are then changed
 * directly, and the results are read back through filters and GetComponent. xUnit makes a new
 * class instance per test, so each test gets a fresh world.
 */
using System.Linq;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;
using UnityEngine;
using Xunit;

namespace TheGame.Tests
{
    public struct Speed : IComponent { public float value; }
    public struct Health : IComponent { public int value; }
    public struct Hit : IComponent { public int damage; }
    public struct Scored : IEvent { public int points; }

    /// <summary>
    /// A component whose serializedData becomes the entity's Speed when its GameObject is
    /// activated, as the conversion test shows.
    /// </summary>
    public class SpeedSerialized : SerializedComponent<Speed> { }

    public class EcsCoreTests : PlayerTestBase
    {
        readonly World world = new World(new GameObject("runner").AddComponent<Runner>());

        class Runner : MonoBehaviour { }

        class DamageSystem : Pelnelin.Ecs.System
        {
            /// <summary>
            /// These fields are never assigned in this class. SystemManager.Start sets them, as the
            /// injection test checks.
            /// </summary>
            public readonly Filter<Health, Hit> hitFilter;
            public readonly Filter<Speed> speedFilter;
            public readonly ScoreBoard scoreBoard;
            public int updates;

            public override void Update()
            {
                updates++;
                // Each update subtracts every matching entity's Hit damage from its Health, in
                // place through the ref.
                hitFilter.ForEach((Entity e, ref Health health, ref Hit hit) => health.value -= hit.damage);
            }
        }

        class ScoreBoard { public int total; }

        [Fact]
        public void FilterMatchesEntitiesAsComponentsComeAndGo()
        {
            var manager = new SystemManager(world);
            var system = new DamageSystem();
            manager.Add(system);
            manager.Start();
            var a = world.NewEntity();
            var b = world.NewEntity();
            a.AddComponent(new Health { value = 3 });
            b.AddComponent(new Health { value = 5 });
            b.AddComponent(new Hit { damage = 2 });

            int Count() { int n = 0; system.hitFilter.ForEach((Entity e, ref Health h, ref Hit hit) => n++); return n; }
            Assert.Equal(1, Count());
            a.AddComponent(new Hit { damage = 1 });
            Assert.Equal(2, Count());
            // The second removal of an already absent Hit is tolerated and leaves the count at 1.
            b.DelComponent<Hit>();
            b.DelComponent<Hit>();
            Assert.Equal(1, Count());
            // Destroying an entity drops it from every filter, and its components are no longer
            // reported.
            world.DestroyEntity(a);
            Assert.Equal(0, Count());
            Assert.False(world.Exists(a));
            Assert.False(a.HasComponent<Health>());
        }

        [Fact]
        public void IterationGivesComponentsByRefWithAndWithoutTheEntity()
        {
            var manager = new SystemManager(world);
            var system = new DamageSystem();
            manager.Add(system);
            manager.Start();
            var e = world.NewEntity();
            e.AddComponent(new Health { value = 10 });
            e.AddComponent(new Hit { damage = 4 });

            // One Update applies the hit once: 10 - 4 = 6.
            manager.Update();
            Assert.Equal(6, e.GetComponent<Health>().value);
            system.hitFilter.ForEach((ref Health h, ref Hit hit) => h.value = 1);
            Assert.Equal(1, e.GetComponent<Health>().value);
        }

        [Fact]
        public void ChangesMadeInsideAnIterationAreSafe()
        {
            var manager = new SystemManager(world);
            var system = new DamageSystem();
            manager.Add(system);
            manager.Start();
            var entities = Enumerable.Range(0, 5).Select(i => { var e = world.NewEntity(); e.AddComponent(new Speed { value = i }); return e; }).ToArray();
            var visited = 0;
            // During the pass, entity 1 (destroyed) and entity 2 (lost its Speed) are skipped, and
            // the new entity with 99 is not visited. So only 3 of the 5 are seen: 0, 3 and 4. A
            // second pass then sums 0 × 10 + 30 + 40 + 99 = 169.
            system.speedFilter.ForEach((Entity e, ref Speed s) =>
            {
                visited++;
                if (e == entities[0])
                {
                    world.DestroyEntity(entities[1]);
                    entities[2].DelComponent<Speed>();
                    world.NewEntity().AddComponent(new Speed { value = 99 });
                    Assert.False(entities[2].HasComponent<Speed>());
                }
                s.value *= 10;
            });
            Assert.Equal(3, visited);
            Assert.Equal(30f, entities[3].GetComponent<Speed>().value);
            Assert.Equal(40f, entities[4].GetComponent<Speed>().value);
            var values = 0f;
            system.speedFilter.ForEach((ref Speed s) => values += s.value);
            Assert.Equal(0f + 30f + 40f + 99f, values);
        }

        [Fact]
        public void OneFrameComponentIsGoneOnceEverySystemHasSeenIt()
        {
            var manager = new SystemManager(world);
            var first = new DamageSystem();
            var second = new DamageSystem();
            manager.Add(first);
            manager.Add(second);
            manager.Start();
            var e = world.NewEntity();
            // With two systems, the one-frame Hit is applied twice in the first Update: 10 - 1 - 1
            // = 8. By the next Update it is gone, so Health stays at 8.
            e.AddOneFrame(new Hit { damage = 1 });
            e.AddComponent(new Health { value = 10 });

            manager.Update();
            Assert.Equal(8, e.GetComponent<Health>().value);
            manager.Update();
            Assert.Equal(8, e.GetComponent<Health>().value);
            Assert.False(e.HasComponent<Hit>());
        }

        [Fact]
        public void ManagerInjectsFiltersAndServicesBeforePreAwake()
        {
            var manager = new SystemManager(world);
            var board = new ScoreBoard();
            manager.Inject(board);
            var system = new DamageSystem();
            // The array lists the manager states the system runs in. At the default state it does
            // not run; once state is 1, it runs.
            manager.Add(system, new[] { 1 });
            manager.Start();

            Assert.Same(board, system.scoreBoard);
            Assert.Same(world, system.hitFilter.World);
            manager.Update();
            Assert.Equal(0, system.updates);
            manager.state = 1;
            manager.Update();
            Assert.Equal(1, system.updates);
        }

        [Fact]
        public void GameObjectWithSerializedComponentsBecomesAnEntity()
        {
            var go = new GameObject("mover");
            // The object is deactivated first so that serializedData is set before activation
            // turns it into an entity.
            go.SetActive(false);
            go.AddComponent<SpeedSerialized>().serializedData = new Speed { value = 2.5f };
            go.SetActive(true);
            var entity = go.GetComponent<GameObjectEntity>().Entity;

            Assert.True(world.Exists(entity));
            Assert.Equal(2.5f, entity.GetComponent<Speed>().value);
            Assert.Same(go.transform, entity.GetComponent<TransformComp>().transform);

            Object.Destroy(go);
            // Destroy is deferred. One 0.02 s step carries it out and removes the entity from the
            // world.
            EngineHost.Step(0.02f);
            Assert.False(world.Exists(entity));
        }

        [Fact]
        public void EventsAreHeardAfterDispatchUntilConsumed()
        {
            var events = world.events;
            // A sent event is not heard until DispatchEvents, and stays heard until ConsumeEvent.
            events.SendEvent(new Scored { points = 3 });
            Assert.Empty(events.ListenEvent<Scored>());
            events.DispatchEvents();
            Assert.Equal(3, events.ListenEvent<Scored>().Single().points);
            events.ConsumeEvent<Scored>();
            Assert.Empty(events.ListenEvent<Scored>());
        }
    }
}
