using Pelnelin.SelsaNex;
using Pelnelin.Ecs;
using TheGame.Scripts.Juice;
using UnityEngine;

namespace TheGame.Scripts.Dispenser
{
    /// <summary>
    /// Serialized settings for a dispenser; the values are copied into SpawnerComp.
    /// </summary>
    public class DispenserSerialized : SerializedComponent<DispenserComp>
    {
    }
}
