using Pelnelin.Ecs;
using Pelnelin.SelsaNex.Components;
using UnityEngine;

namespace Pelnelin.SelsaNex.DestroySystems
{
    /// <summary>
    /// Destroys entities, with their GameObjects, as their destroy components say: DestroyLaterComp
    /// once lifeTime seconds have passed, DestroyOutOfScreenComp once a box of boundSize around it
    /// is out of the main camera's view, DestroyTogetherComp once its paired entity is gone.
    /// </summary>
    public class DestroySystem : Pelnelin.Ecs.System
    {
        private readonly Filter<DestroyLaterComp> destroyLaterFilter;
        private readonly Filter<DestroyOutOfScreenComp, TransformComp> destroyOutOfScreenFilter;
        private readonly Filter<DestroyTogetherComp> destroyTogetherFilter;
        private readonly Plane[] frustumPlanes = new Plane[6];

        public override void Update()
        {
            destroyLaterFilter.ForEach((Entity entity, ref DestroyLaterComp comp) =>
            {
                comp.lifeTime -= World.DeltaTime;
                if (comp.lifeTime <= 0f) Destroy(entity);
            });

            var camera = Camera.main;
            if (camera != null)
            {
                GeometryUtility.CalculateFrustumPlanes(camera, frustumPlanes);
                destroyOutOfScreenFilter.ForEach((Entity entity, ref DestroyOutOfScreenComp comp, ref TransformComp transformComp) =>
                {
                    if (!GeometryUtility.TestPlanesAABB(frustumPlanes, new Bounds(transformComp.transform.position, comp.boundSize)))
                        Destroy(entity);
                });
            }

            destroyTogetherFilter.ForEach((Entity entity, ref DestroyTogetherComp comp) =>
            {
                if (!World.Exists(comp.entity)) Destroy(entity);
            });
        }

        private void Destroy(Entity entity)
        {
            if (entity.HasComponent<TransformComp>())
                World.DestroyObject(entity.GetComponent<TransformComp>().transform.gameObject);
            World.DestroyEntity(entity);
        }
    }
}
