/*
 * Serializable ECS component holding one array of GameObject references for showing or hiding.
 */
using System;
using UnityEngine;
namespace TheGame.Unlock 
{
[Serializable]
public struct UnlockHideComp:Pelnelin.Ecs.IComponent{
    public GameObject[] showHideObjects;
}
}
