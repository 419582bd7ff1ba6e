using System;
using Pelnelin.Ecs;
using UnityEngine;

namespace TheGame.Unlock{
[Serializable]
public struct UnlockableContentComp:IComponent{
    public Entity contentEntity;
    public GameObject wall;
}
}
