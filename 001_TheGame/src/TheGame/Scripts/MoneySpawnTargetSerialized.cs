/*
 * Serialized-component wrapper for MoneySpawnTargetComp, the data EditorHelperSystem reads when
 * scattering money.
 */
using BelmeLia;
using Pelnelin.Ecs;
using UnityEngine;
using Pelnelin.SelsaNex.Components;

namespace TheGame.Scripts
{
    public class MoneySpawnTargetSerialized : Pelnelin.SelsaNex.SerializedComponent<MoneySpawnTargetComp>
    {
        private void OnDrawGizmos()
        {
        }
    }
}
