/*
 * Callback shapes for filters and pools. Components come by ref, so a callback writes straight
 * into the stored struct rather than a copy. The EntityRef forms also pass the entity, and the
 * filters wrap each RefAction into the matching EntityRef form.
 */
namespace Pelnelin.Ecs
{
    /// <summary>
    /// These take one to six components, in the order of the type parameters.
    /// </summary>
    public delegate void RefAction<T1>(ref T1 c1);
    public delegate void RefAction<T1,T2>(ref T1 c1, ref T2 c2);
    public delegate void RefAction<T1,T2,T3>(ref T1 c1, ref T2 c2, ref T3 c3);
    public delegate void RefAction<T1,T2,T3,T4>(ref T1 c1, ref T2 c2, ref T3 c3, ref T4 c4);
    public delegate void RefAction<T1,T2,T3,T4,T5>(ref T1 c1, ref T2 c2, ref T3 c3, ref T4 c4, ref T5 c5);
    public delegate void RefAction<T1,T2,T3,T4,T5,T6>(ref T1 c1, ref T2 c2, ref T3 c3, ref T4 c4, ref T5 c5, ref T6 c6);
    public delegate void EntityRefAction<T1>(Entity entity, ref T1 c1);
    public delegate void EntityRefAction<T1,T2>(Entity entity, ref T1 c1, ref T2 c2);
    public delegate void EntityRefAction<T1,T2,T3>(Entity entity, ref T1 c1, ref T2 c2, ref T3 c3);
    public delegate void EntityRefAction<T1,T2,T3,T4>(Entity entity, ref T1 c1, ref T2 c2, ref T3 c3, ref T4 c4);
    public delegate void EntityRefAction<T1,T2,T3,T4,T5>(Entity entity, ref T1 c1, ref T2 c2, ref T3 c3, ref T4 c4, ref T5 c5);
    public delegate void EntityRefAction<T1,T2,T3,T4,T5,T6>(Entity entity, ref T1 c1, ref T2 c2, ref T3 c3, ref T4 c4, ref T5 c5, ref T6 c6);
    /// <summary>Returns whether to stop: true ends the iteration.</summary>
    public delegate bool RefFunc<T1>(ref T1 c1);
    /// <summary>Writes value into target when a pool assigns a component (ComponentPool.assignConstructorCustom).</summary>
    public delegate void AssignAction<T>(ref T target, T value);
    /// <summary>
    /// Its arguments are passed by value, unlike the delegates above, so changes to them stay
    /// inside the callback.
    /// </summary>
    public delegate void TransitionAction<TEvent, T1, T2, T3>(TEvent e, T1 c1, T2 c2, T3 c3);
}
