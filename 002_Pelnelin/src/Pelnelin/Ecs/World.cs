using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Pelnelin.Ecs
{
    /// <summary>
    /// The entities and their components. Adding is immediate; removing a component or destroying an
    /// entity is seen at once, while the storage is tidied after the system that did it, so refs
    /// taken before stay good.
    /// </summary>
    public class World
    {
        /// <summary>The running world that GameObjects waking up join.</summary>
        public static World Active { get; private set; }

        readonly EntityDataList entities = new EntityDataList();
        readonly Dictionary<int, IComponentStore> stores = new Dictionary<int, IComponentStore>();
        readonly ComponentPoolProvider poolProvider = new ComponentPoolProvider();
        readonly List<ComponentOperation> compactQueue = new List<ComponentOperation>();
        readonly List<DestroyOperation> destroyQueue = new List<DestroyOperation>();
        readonly List<(ComponentOperation op, int tick)> oneFrame = new List<(ComponentOperation, int)>();
        readonly Dictionary<int, int> tagIndices = new Dictionary<int, int>();
        int updateTick;
        internal bool inSystemUpdate;

        public readonly EventManager events = new EventManager();
        public readonly MonoBehaviour coroutineRunner;
        public int frame;
        public Entity PlayerEntity = Entity.Null;
        internal SystemManager manager;
        public bool IsAlive { get; private set; } = true;

        public World(MonoBehaviour coroutineRunner)
        {
            this.coroutineRunner = coroutineRunner;
            Active = this;
        }

        public float DeltaTime => Time.deltaTime;

        internal ref EntityData Data(int index) => ref entities.items[index];

        public Entity NewEntity()
        {
            int index;
            if (entities.freeIndices.Count > 0) index = entities.freeIndices.RemoveLast();
            else
            {
                index = entities.items.Count;
                entities.items.Add(new EntityData
                {
                    components = BitSetFactory.CreateComponentBitSet(),
                    tags = BitSetFactory.CreateTagBitSet()
                });
            }
            ref var data = ref entities.items[index];
            data.alive = true;
            return new Entity(this, index, data.generation);
        }

        public bool Exists(Entity entity) =>
            entity.world == this && entity.index >= 0 && entity.index < entities.items.Count &&
            entities.items[entity.index].alive && entities.items[entity.index].generation == entity.generation;

        /// <summary>Removes every component; the GameObject the entity came from stays (see DestroyObject).</summary>
        public void DestroyEntity(Entity entity)
        {
            if (!Exists(entity)) return;
            ref var data = ref entities.items[entity.index];
            foreach (var id in data.components.Iterate()) stores[id].Remove(entity);
            data.tags.ClearAll();
            data.alive = false;
            destroyQueue.Add(new DestroyOperation { entityId = entity.Id });
        }

        public void DestroyObject(GameObject gameObject) => UnityEngine.Object.Destroy(gameObject);

        /// <summary>
        /// Unbound (false), the entity no longer has the GameObject it came from: its TransformComp
        /// goes, so nothing moves or reads that transform through it. An entity made from a
        /// GameObject is bound already.
        /// </summary>
        public void BindEntity(Entity entity, bool bound)
        {
            if (!bound) entity.DelComponent<Pelnelin.SelsaNex.Components.TransformComp>();
        }

        public ComponentPool<T> GetComponentPool<T>() where T : struct => GetPool<T>();

        public bool HasAnyComponents<T>() where T : struct
        {
            var pool = GetPool<T>();
            for (int slot = 0; slot < pool.Count; slot++)
                if (pool.Has(EntityAt(pool.EntityIndexAt(slot)))) return true;
            return false;
        }

        internal ComponentPool<T> GetPool<T>() where T : struct => (ComponentPool<T>)Store(EcsModule.Instance.GetComponentId(typeof(T)));

        internal IComponentStore Store(int componentId)
        {
            if (stores.TryGetValue(componentId, out var store)) return store;
            var type = EcsModule.Instance.GetComponentType(componentId);
            var memory = poolProvider.CreatePool(type);
            store = (IComponentStore)Activator.CreateInstance(typeof(ComponentPool<>).MakeGenericType(type),
                global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null,
                new object[] { this, componentId, memory }, null);
            stores[componentId] = store;
            ApplyCustomReset(type);
            return store;
        }

        /// <summary>Adds a component whose type is known only by its id (a serialized component's data).</summary>
        public void AddComponent(Entity entity, int componentId, object value) => Store(componentId).AddBoxed(entity, value);

        public void AddTag(Entity entity, int tagId)
        {
            if (!tagIndices.TryGetValue(tagId, out var idx)) tagIndices[tagId] = idx = tagIndices.Count;
            entities.items[entity.index].tags.SetBit(idx);
        }

        public bool HasTag(Entity entity, int tagId) =>
            Exists(entity) && tagIndices.TryGetValue(tagId, out var idx) && entities.items[entity.index].tags.IsBitSet(idx);

        internal ref T AddOneFrame<T>(Entity entity, T value) where T : struct
        {
            ref var c = ref GetPool<T>().Add(entity, value);
            var op = new ComponentOperation { entityId = entity.Id, componentId = EcsModule.Instance.GetComponentId(typeof(T)) };
            oneFrame.RemoveAll(o => o.op.entityId.index == op.entityId.index && o.op.componentId == op.componentId);
            // Counted in half ticks: one added during a system's Update is due before that system's
            // next Update, one added between Updates is due after every system has run once.
            oneFrame.Add((op, updateTick * 2 + (inSystemUpdate ? 0 : 1)));
            return ref c;
        }

        /// <summary>Called before each system's Update: one-frame components every system has seen go.</summary>
        internal void BeforeSystemUpdate(int systemCount)
        {
            updateTick++;
            for (int i = oneFrame.Count - 1; i >= 0; i--)
            {
                var (op, tick) = oneFrame[i];
                if (updateTick * 2 - tick < systemCount * 2) continue;
                oneFrame.RemoveAt(i);
                var e = new Entity(this, op.entityId.index, op.entityId.generation);
                if (Exists(e)) Store(op.componentId).Remove(e);
            }
        }

        internal void QueueCompact(ComponentOperation op) => compactQueue.Add(op);

        /// <summary>Frees the storage of removed components and destroyed entities; the SystemManager calls it between systems.</summary>
        internal void Flush()
        {
            foreach (var op in compactQueue) stores[op.componentId].Compact(op.entityId.index);
            compactQueue.Clear();
            foreach (var op in destroyQueue)
            {
                entities.Free(op.entityId.index);
            }
            destroyQueue.Clear();
        }

        /// <summary>Hands each pool the CustomReset its component type declares (systems set them in PreAwake).</summary>
        internal void ApplyCustomResets()
        {
            foreach (var id in stores.Keys) ApplyCustomReset(EcsModule.Instance.GetComponentType(id));
        }

        void ApplyCustomReset(Type type)
        {
            if (typeof(IComponent).IsAssignableFrom(type))
                typeof(ComponentPoolProvider).GetMethod(nameof(ComponentPoolProvider.AddCustomReset)).MakeGenericMethod(type).Invoke(poolProvider, null);
        }

        internal Entity EntityAt(int index) => new Entity(this, index, entities.items[index].generation);

        public Coroutine StartCoroutine(IEnumerator routine) => coroutineRunner.StartCoroutine(routine);

        /// <summary>The world's system of type T (null when it runs none).</summary>
        public void GetSystem<T>(out T system) where T : System => system = manager?.allSystems.OfType<T>().FirstOrDefault();

        /// <summary>Ends the world: every entity goes.</summary>
        public void Destroy()
        {
            for (int i = 0; i < entities.items.Count; i++)
                if (entities.items[i].alive) DestroyEntity(EntityAt(i));
            IsAlive = false;
            if (Active == this) Active = null;
        }
    }
}
