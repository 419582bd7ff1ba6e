/*
 * Base for inspector scripts on a GameObjectEntity that run code given a World and an Entity.
 */
using Pelnelin.Ecs;
using UnityEngine;
namespace Pelnelin.SelsaNex
{
    [RequireComponent(typeof(GameObjectEntity))]
    public abstract class SerializedAction : MonoBehaviour
    {
        public abstract void Action(World world, Entity entity);
    }
}
