namespace Pelnelin.Ecs
{
    /// <summary>A filter made in place over the entities with T, narrowed as the calls say.</summary>
    public class EzFilter<T> : Filter<T> where T : struct
    {
        Entity only = Entity.Null;

        public EzFilter(World world) { World = world; }

        /// <summary>No component beyond T is required.</summary>
        public EzFilter<T> WithAnything() => this;

        public EzFilter<T> WhereEntity(Entity entity)
        {
            only = entity;
            return this;
        }

        /// <summary>Calls back for each match until the callback answers true.</summary>
        public void Iterate(RefFunc<T> action)
        {
            var stop = false;
            ForEach((Entity e, ref T c) =>
            {
                if (!stop && (only == Entity.Null || e == only)) stop = action(ref c);
            });
        }
    }
}
