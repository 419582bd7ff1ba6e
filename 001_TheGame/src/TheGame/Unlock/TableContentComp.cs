using System;
using UnityEngine;

namespace TheGame.Unlock{
[Serializable]
public struct TableContentComp:Pelnelin.Ecs.IComponent{
    /// <summary>
    /// NonSerialized, so Unity neither saves nor shows it; it stays null until set at runtime.
    /// </summary>
    [NonSerialized] public string sceneName;
    public LineRenderer lineRenderer;
    public SpriteRenderer tilt;
    public GameObject sign;
    /// <summary>Set once the reveal effect has played, so it plays once a reveal.</summary>
    [NonSerialized] public bool revealed;
}
}
