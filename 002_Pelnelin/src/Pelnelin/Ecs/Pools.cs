using System;
using System.Collections.Generic;

namespace Pelnelin.Ecs
{
    /// <summary>A growing array whose items are reached by ref (a ref is good until the array grows).</summary>
    public class DynamicArray<T>
    {
        T[] items;
        public int Count { get; private set; }

        public DynamicArray(int capacity = 16) { items = new T[Math.Max(1, capacity)]; }

        public ref T this[int idx] => ref items[idx];

        public void Add(T item)
        {
            if (Count == items.Length) Array.Resize(ref items, items.Length * 2);
            items[Count++] = item;
        }

        public T RemoveLast()
        {
            var item = items[--Count];
            items[Count] = default;
            return item;
        }
    }

    /// <summary>
    /// Dense storage of one component type in chunks that never move, so a ref stays good while
    /// components are added. Removing swaps the last component into the hole.
    /// </summary>
    public class MemoryPool<T> : IComponentPool where T : struct
    {
        const int ChunkBits = 8;
        const int ChunkMask = (1 << ChunkBits) - 1;
        readonly List<T[]> chunks = new List<T[]>();
        RefAction<T> customReset;
        AssignAction<T> customAssign;

        public int Count { get; private set; }

        public ref T Ref(int idx) => ref chunks[idx >> ChunkBits][idx & ChunkMask];

        public void AddComponent()
        {
            if (Count == chunks.Count << ChunkBits) chunks.Add(new T[1 << ChunkBits]);
            Ref(Count) = default;
            Count++;
        }

        public object Get(int idx) => Ref(idx);

        public void Set(int idx, object value) => Assign(idx, (T)value);

        public void SetNewComponent(int idx, object value)
        {
            Ref(idx) = default;
            Assign(idx, (T)value);
        }

        public void Assign(int idx, T value)
        {
            if (customAssign != null) customAssign(ref Ref(idx), value);
            else Ref(idx) = value;
        }

        /// <summary>The component is reset (its custom reset runs) before the last one takes its place.</summary>
        public void SwapAndRemove(int idx)
        {
            customReset?.Invoke(ref Ref(idx));
            SwapAndRemoveComponentMoved(idx);
        }

        /// <summary>For a component that was moved elsewhere: no reset, only the swap.</summary>
        public void SwapAndRemoveComponentMoved(int idx)
        {
            var last = Count - 1;
            if (idx != last) Ref(idx) = Ref(last);
            Ref(last) = default;
            Count--;
        }

        public void SetCustomReset(object resetFunc) => customReset = (RefAction<T>)resetFunc;
        public void SetCustomAssign(object resetFunc) => customAssign = (AssignAction<T>)resetFunc;

        public void RemoveAll()
        {
            while (Count > 0) SwapAndRemove(Count - 1);
        }
    }

    /// <summary>What a world and its filters need of a pool without knowing its component type.</summary>
    public interface IComponentStore
    {
        int ComponentId { get; }
        int Count { get; }
        int EntityIndexAt(int slot);
        bool Has(Entity entity);
        void AddBoxed(Entity entity, object value);
        object GetBoxed(Entity entity);
        void Remove(Entity entity);
        void Compact(int entityIndex);
    }

    /// <summary>The components of one type in one world, keyed by entity.</summary>
    public class ComponentPool<T> : IComponentStore where T : struct
    {
        readonly World world;
        readonly MemoryPool<T> memory;
        readonly DynamicArray<int> entityOfSlot = new DynamicArray<int>();
        int[] slotOfEntity = new int[64];
        AssignAction<T> assign;

        public int ComponentId { get; }
        public int Count => memory.Count;

        /// <summary>How a value is written into the pool when a component is added or set.</summary>
        public AssignAction<T> assignConstructorCustom
        {
            get => assign;
            set { assign = value; memory.SetCustomAssign(value); }
        }

        internal ComponentPool(World world, int componentId, MemoryPool<T> memory)
        {
            this.world = world;
            ComponentId = componentId;
            this.memory = memory;
        }

        internal MemoryPool<T> Memory => memory;

        public int EntityIndexAt(int slot) => entityOfSlot[slot];

        public bool Has(Entity entity) => world.Exists(entity) && world.Data(entity.index).components.IsBitSet(ComponentId);

        public ref T Ref(Entity entity)
        {
            if (!Has(entity)) throw new InvalidOperationException($"{entity} has no {typeof(T).Name}");
            return ref memory.Ref(slotOfEntity[entity.index] - 1);
        }

        /// <summary>Adds the component, or replaces its value if the entity has it already.</summary>
        public ref T Add(Entity entity, T value)
        {
            if (!world.Exists(entity)) throw new InvalidOperationException($"{entity} does not exist");
            if (entity.index >= slotOfEntity.Length) Array.Resize(ref slotOfEntity, Math.Max(entity.index + 1, slotOfEntity.Length * 2));
            var slot = slotOfEntity[entity.index] - 1;
            if (slot < 0)
            {
                memory.AddComponent();
                slot = memory.Count - 1;
                entityOfSlot.Add(entity.index);
                slotOfEntity[entity.index] = slot + 1;
                memory.Assign(slot, value);
            }
            else if (world.Data(entity.index).components.IsBitSet(ComponentId)) memory.Assign(slot, value);
            else memory.SetNewComponent(slot, value);
            world.Data(entity.index).components.SetBit(ComponentId);
            return ref memory.Ref(slot);
        }

        public void AddBoxed(Entity entity, object value) => Add(entity, (T)value);

        public object GetBoxed(Entity entity) => Ref(entity);

        /// <summary>Does nothing when the entity lacks the component. Inside an iteration the slot is freed when it ends.</summary>
        public void Remove(Entity entity)
        {
            if (!Has(entity)) return;
            world.Data(entity.index).components.ClearBit(ComponentId);
            world.QueueCompact(new ComponentOperation { entityId = entity.Id, componentId = ComponentId });
        }

        /// <summary>Frees the slot of a removed component, unless it was added again meanwhile.</summary>
        public void Compact(int entityIndex)
        {
            if (entityIndex >= slotOfEntity.Length) return;
            var slot = slotOfEntity[entityIndex] - 1;
            if (slot < 0 || world.Data(entityIndex).components.IsBitSet(ComponentId)) return;
            var last = memory.Count - 1;
            var lastEntity = entityOfSlot[last];
            memory.SwapAndRemove(slot);
            entityOfSlot[slot] = lastEntity;
            slotOfEntity[lastEntity] = slot + 1;
            entityOfSlot.RemoveLast();
            slotOfEntity[entityIndex] = 0;
        }
    }
}
