/*
 * An untyped interface for storage of one component type, indexed by position: add, read, write,
 * swap-and-remove, clear and set custom reset or assign behaviour.
 */
using UnityEngine.Assertions;

namespace Pelnelin.Ecs {
    public interface IComponentPool {
        void SwapAndRemoveComponentMoved(int idx);
        void SwapAndRemove(int idx);
        void AddComponent();
        /// <summary>
        /// Returns a boxed component at idx.
        /// </summary>
        object Get(int idx);
        void Set(int idx, object value);
        void SetNewComponent(int idx, object value);
        /// <summary>
        /// Takes object, so one interface serves every component type.
        /// </summary>
        void SetCustomReset(object resetFunc);
        void SetCustomAssign(object resetFunc);
        void RemoveAll();
    }
}
