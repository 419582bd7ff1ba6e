using Pelnelin.Ecs;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Pelnelin.SelsaNex.Components
{
    /// <summary>
    /// Lets systems reach a LineRenderer through its entity.
    /// </summary>
    [Serializable]
    public struct LineRendererComp : IComponent
    {
        public LineRenderer lineRenderer;
    }
}
