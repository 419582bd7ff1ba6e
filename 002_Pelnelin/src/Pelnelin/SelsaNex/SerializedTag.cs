/*
 * Base for inspector scripts on a GameObjectEntity that each report one tag id.
 */
using Pelnelin.SelsaNex;
using Pelnelin.Ecs;
using UnityEngine;

namespace Pelnelin.SelsaNex
{
    [RequireComponent(typeof(GameObjectEntity))]
    public abstract class SerializedTag : MonoBehaviour
    {
        public abstract int GetTagId();
    }
}
