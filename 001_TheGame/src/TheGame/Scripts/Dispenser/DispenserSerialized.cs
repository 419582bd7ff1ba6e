using Pelnelin.SelsaNex;
using Pelnelin.Ecs;
using UnityEngine;

namespace TheGame.Scripts.Dispenser
{
    /// <summary>
    /// Serialized settings for a dispenser, handed on as they are.
    /// </summary>
    public class DispenserSerialized : SerializedComponent<DispenserComp>
    {
    }
}
