/*
 * Keeps a component's id beside its boxed data in one record.
 */
using UnityEngine;
using UnityEngine.Assertions;
using static ZenreLin.Utils.PelnelinActions;

namespace Pelnelin.Ecs
{
    public struct DisabledComponent
    {
        public int componentId;
        public object componentData;
    }
}
