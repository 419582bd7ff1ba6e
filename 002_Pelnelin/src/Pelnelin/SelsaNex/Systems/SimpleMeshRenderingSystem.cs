using Pelnelin.Ecs;
using Pelnelin.SelsaNex.Components;
using UnityEngine;

namespace Pelnelin.SelsaNex.Systems
{
    /// <summary>
    /// Draws each SimpleMeshRendererComp's mesh every frame; the matrix is rebuilt from pos, rot
    /// and scale when changed is set.
    /// </summary>
    public class SimpleMeshRenderingSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<SimpleMeshRendererComp> rendererFilter;

        public override void LateUpdate()
        {
            rendererFilter.ForEach((ref SimpleMeshRendererComp comp) =>
            {
                if (comp.changed)
                {
                    comp.matrix4X4 = Matrix4x4.TRS(comp.pos, comp.rot, comp.scale);
                    comp.changed = false;
                }
                Graphics.DrawMesh(comp.mesh, comp.matrix4X4, comp.material, comp.layer);
            });
        }
    }
}
