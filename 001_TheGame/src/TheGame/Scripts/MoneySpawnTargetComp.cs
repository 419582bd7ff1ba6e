/*
 * Serializable money spawn target holding an integer nMoney and a radius.
 */
using System;
using UnityEngine;
using Pelnelin;
using Pelnelin.Ecs;
using PellaLin;

namespace TheGame.Scripts
{
    [Serializable]
    public struct MoneySpawnTargetComp : IComponent
    {
        public int nMoney;
        public float radius;
    }
}
