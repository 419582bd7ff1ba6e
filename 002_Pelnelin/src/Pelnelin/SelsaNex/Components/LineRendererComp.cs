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

        /// <summary>The renderer draws with its materials' own values: any property block goes.</summary>
        public void DisableAutoPropertyBlock()
        {
            if (lineRenderer != null) lineRenderer.SetPropertyBlock(null);
        }
    }
}
