/*
 * Three plain records, each naming one entity: with a tag id, with a component id and its boxed
 * value, or alone for destruction.
 */
using UnityEngine;
using UnityEngine.Assertions;
using static ZenreLin.Utils.PelnelinActions;

namespace Pelnelin.Ecs
{
    public struct TagOperation
    {
        public EntityId entityId;
        public int tagId;
    }

    public struct ComponentOperation
    {
        public EntityId entityId;
        public object componentValue;
        public int componentId;
    }

    public struct DestroyOperation
    {
        public EntityId entityId;
    }
}
