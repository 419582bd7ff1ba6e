using System;

namespace Pelnelin.Ecs
{
    public struct EntityId
    {
        public int index;
        public int generation;
    }

    public struct EntityData
    {
        public BitSet components;
        public BitSet tags;
        public int generation;
        public bool alive;
    }

    /// <summary>
    /// A handle to an entity of a world. It carries its world, so its operations work anywhere;
    /// Entity.Null (the default value) is no entity.
    /// </summary>
    [Serializable]
    public struct Entity : IEquatable<Entity>
    {
        public static readonly Entity Null = default;

        public World world;
        public int index;
        public int generation;

        public Entity(World world, int index, int generation)
        {
            this.world = world;
            this.index = index;
            this.generation = generation;
        }

        public EntityId Id => new EntityId { index = index, generation = generation };

        public ref T GetComponent<T>() where T : struct => ref world.GetPool<T>().Ref(this);

        public bool HasComponent<T>() where T : struct => world != null && world.GetPool<T>().Has(this);

        /// <summary>Adds the component, or replaces the value it has.</summary>
        public ref T AddComponent<T>(T value = default) where T : struct => ref world.GetPool<T>().Add(this, value);

        /// <summary>Does nothing when the entity lacks the component.</summary>
        public void DelComponent<T>() where T : struct => world?.GetPool<T>().Remove(this);

        /// <summary>Adds a component that is removed once every system has had one update in which to see it.</summary>
        public ref T AddOneFrame<T>(T value = default) where T : struct => ref world.AddOneFrame(this, value);

        public static bool operator ==(Entity a, Entity b) => a.Equals(b);
        public static bool operator !=(Entity a, Entity b) => !a.Equals(b);
        public bool Equals(Entity other) => world == other.world && index == other.index && generation == other.generation;
        public override bool Equals(object obj) => obj is Entity e && Equals(e);
        public override int GetHashCode() => HashCode.Combine(world, index, generation);
        public override string ToString() => this == Null ? "Entity.Null" : $"Entity {index}.{generation}";
    }
}
