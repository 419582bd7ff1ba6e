/*
 * Typed filters for one to six component types. Each one names its pools in Stores, which the base
 * Snapshot reads once to list the matching entities. ForEach walks that list, checks each entity
 * against every pool again, and hands over the components by ref in type-parameter order, so
 * writes land in the pools.
 */
using System.Collections.Generic;

namespace Pelnelin.Ecs
{
    /// <summary>Entities that have T1; the callbacks get the components by ref.</summary>
    public class Filter<T1> : Filter where T1 : struct
    {
        /// <summary>
        /// Snapshot scans the slots of the smallest of these pools. With one type, that is every
        /// slot of T1's pool.
        /// </summary>
        protected override IComponentStore[] Stores => new IComponentStore[] { World.GetPool<T1>() };

        /// <summary>
        /// This overload takes components only and goes through the entity overload below, so the
        /// same recheck applies.
        /// </summary>
        public void ForEach(RefAction<T1> action) => ForEach((Entity e, ref T1 c1) => action(ref c1));

        public void ForEach(EntityRefAction<T1> action)
        {
            var p1 = World.GetPool<T1>();
            // An earlier callback may have removed T1 or the entity itself. Remove clears the
            // component bit at once, so Has turns false and the entity is skipped rather than Ref
            // throwing. Entities that gain T1 during the pass are not in the snapshot.
            foreach (var e in Snapshot())
                if (p1.Has(e)) action(e, ref p1.Ref(e));
        }
    }

    /// <summary>Entities that have all of T1, T2; the callbacks get the components by ref.</summary>
    public class Filter<T1, T2> : Filter where T1 : struct where T2 : struct
    {
        /// <summary>
        /// Snapshot walks the smaller pool and tests each entity against both. With 100 entities
        /// holding T1 and 3 holding T2, it checks 3 slots, not 100.
        /// </summary>
        protected override IComponentStore[] Stores => new IComponentStore[] { World.GetPool<T1>(), World.GetPool<T2>() };

        public void ForEach(RefAction<T1,T2> action) => ForEach((Entity e, ref T1 c1, ref T2 c2) => action(ref c1, ref c2));

        /// <summary>
        /// The refs point into the pools' storage, so assigning through c1 or c2 changes the stored
        /// components.
        /// </summary>
        public void ForEach(EntityRefAction<T1,T2> action)
        {
            var p1 = World.GetPool<T1>();
            var p2 = World.GetPool<T2>();
            // Both pools are checked again, since a callback earlier in the pass may have removed
            // either component.
            foreach (var e in Snapshot())
                if (p1.Has(e) && p2.Has(e)) action(e, ref p1.Ref(e), ref p2.Ref(e));
        }
    }

    /// <summary>Entities that have all of T1, T2, T3; the callbacks get the components by ref.</summary>
    public class Filter<T1, T2, T3> : Filter where T1 : struct where T2 : struct where T3 : struct
    {
        protected override IComponentStore[] Stores => new IComponentStore[] { World.GetPool<T1>(), World.GetPool<T2>(), World.GetPool<T3>() };

        public void ForEach(RefAction<T1,T2,T3> action) => ForEach((Entity e, ref T1 c1, ref T2 c2, ref T3 c3) => action(ref c1, ref c2, ref c3));

        public void ForEach(EntityRefAction<T1,T2,T3> action)
        {
            var p1 = World.GetPool<T1>();
            var p2 = World.GetPool<T2>();
            var p3 = World.GetPool<T3>();
            // The && stops at the first missing component, so p3 is not asked when p1 or p2
            // already fails.
            foreach (var e in Snapshot())
                if (p1.Has(e) && p2.Has(e) && p3.Has(e)) action(e, ref p1.Ref(e), ref p2.Ref(e), ref p3.Ref(e));
        }
    }

    /// <summary>Entities that have all of T1, T2, T3, T4; the callbacks get the components by ref.</summary>
    public class Filter<T1, T2, T3, T4> : Filter where T1 : struct where T2 : struct where T3 : struct where T4 : struct
    {
        /// <summary>
        /// Each access builds a new array of four pools; Snapshot reads it once per pass.
        /// </summary>
        protected override IComponentStore[] Stores => new IComponentStore[] { World.GetPool<T1>(), World.GetPool<T2>(), World.GetPool<T3>(), World.GetPool<T4>() };

        public void ForEach(RefAction<T1,T2,T3,T4> action) => ForEach((Entity e, ref T1 c1, ref T2 c2, ref T3 c3, ref T4 c4) => action(ref c1, ref c2, ref c3, ref c4));

        public void ForEach(EntityRefAction<T1,T2,T3,T4> action)
        {
            var p1 = World.GetPool<T1>();
            var p2 = World.GetPool<T2>();
            var p3 = World.GetPool<T3>();
            var p4 = World.GetPool<T4>();
            foreach (var e in Snapshot())
                if (p1.Has(e) && p2.Has(e) && p3.Has(e) && p4.Has(e)) action(e, ref p1.Ref(e), ref p2.Ref(e), ref p3.Ref(e), ref p4.Ref(e));
        }
    }

    /// <summary>Entities that have all of T1, T2, T3, T4, T5; the callbacks get the components by ref.</summary>
    public class Filter<T1, T2, T3, T4, T5> : Filter where T1 : struct where T2 : struct where T3 : struct where T4 : struct where T5 : struct
    {
        protected override IComponentStore[] Stores => new IComponentStore[] { World.GetPool<T1>(), World.GetPool<T2>(), World.GetPool<T3>(), World.GetPool<T4>(), World.GetPool<T5>() };

        public void ForEach(RefAction<T1,T2,T3,T4,T5> action) => ForEach((Entity e, ref T1 c1, ref T2 c2, ref T3 c3, ref T4 c4, ref T5 c5) => action(ref c1, ref c2, ref c3, ref c4, ref c5));

        public void ForEach(EntityRefAction<T1,T2,T3,T4,T5> action)
        {
            var p1 = World.GetPool<T1>();
            var p2 = World.GetPool<T2>();
            var p3 = World.GetPool<T3>();
            var p4 = World.GetPool<T4>();
            var p5 = World.GetPool<T5>();
            // An entity destroyed by an earlier callback fails every Has, since Has first asks
            // whether the world still holds it.
            foreach (var e in Snapshot())
                if (p1.Has(e) && p2.Has(e) && p3.Has(e) && p4.Has(e) && p5.Has(e)) action(e, ref p1.Ref(e), ref p2.Ref(e), ref p3.Ref(e), ref p4.Ref(e), ref p5.Ref(e));
        }
    }

    /// <summary>Entities that have all of T1, T2, T3, T4, T5, T6; the callbacks get the components by ref.</summary>
    public class Filter<T1, T2, T3, T4, T5, T6> : Filter where T1 : struct where T2 : struct where T3 : struct where T4 : struct where T5 : struct where T6 : struct
    {
        protected override IComponentStore[] Stores => new IComponentStore[] { World.GetPool<T1>(), World.GetPool<T2>(), World.GetPool<T3>(), World.GetPool<T4>(), World.GetPool<T5>(), World.GetPool<T6>() };

        public void ForEach(RefAction<T1,T2,T3,T4,T5,T6> action) => ForEach((Entity e, ref T1 c1, ref T2 c2, ref T3 c3, ref T4 c4, ref T5 c5, ref T6 c6) => action(ref c1, ref c2, ref c3, ref c4, ref c5, ref c6));

        public void ForEach(EntityRefAction<T1,T2,T3,T4,T5,T6> action)
        {
            var p1 = World.GetPool<T1>();
            var p2 = World.GetPool<T2>();
            var p3 = World.GetPool<T3>();
            var p4 = World.GetPool<T4>();
            var p5 = World.GetPool<T5>();
            var p6 = World.GetPool<T6>();
            // The callback runs only when all six components are still present. Otherwise the
            // entity is passed over for this pass without error.
            foreach (var e in Snapshot())
                if (p1.Has(e) && p2.Has(e) && p3.Has(e) && p4.Has(e) && p5.Has(e) && p6.Has(e)) action(e, ref p1.Ref(e), ref p2.Ref(e), ref p3.Ref(e), ref p4.Ref(e), ref p5.Ref(e), ref p6.Ref(e));
        }
    }

}
