using System;
using System.Collections.Generic;

namespace Pelnelin.Ecs
{
    /// <summary>
    /// The entities that have every component of its stores. A system's Filter fields are created and
    /// bound to the world by the SystemManager; iterating works on the entities that matched when it
    /// began, each checked again before its turn.
    /// </summary>
    public class Filter
    {
        public World World { get; internal set; }

        /// <summary>
        /// The plain Filter, as the UI systems declare it: the entities whose button was clicked
        /// this frame.
        /// </summary>
        protected virtual IComponentStore[] Stores => new IComponentStore[] { World.GetPool<Pelnelin.SelsaNex.UI.Events.ButtonClickedEvent>() };

        public void ForEach(Action<Entity> action)
        {
            foreach (var e in Snapshot()) action(e);
        }

        public bool Any() => Snapshot().Count > 0;

        protected List<Entity> Snapshot()
        {
            var result = new List<Entity>();
            var stores = Stores;
            if (stores.Length == 0) return result;
            var smallest = stores[0];
            foreach (var s in stores) if (s.Count < smallest.Count) smallest = s;
            for (int slot = 0; slot < smallest.Count; slot++)
            {
                var e = World.EntityAt(smallest.EntityIndexAt(slot));
                var all = true;
                foreach (var s in stores) all &= s.Has(e);
                if (all) result.Add(e);
            }
            return result;
        }
    }
}
